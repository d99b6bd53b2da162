// Stand-in for the Unity engine: not Unity. Engine.Advance is the one member Unity does not offer:
// it runs the frame loop for a span of game time, which is not wall time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static double Now;

        /// <summary>
        /// Runs frames of 0.02 s. In each, every behaviour on an object active in the hierarchy gets Start
        /// once before its first frame, then FixedUpdate, then Update; destroys that are due happen at the end.
        /// </summary>
        public static void Advance(float seconds)
        {
            for (int frame = 0; frame < System.Math.Round(seconds / FrameTime); frame++)
            {
                Now += FrameTime;
                Time.deltaTime = FrameTime;
                List<MonoBehaviour> running = GameObject.All.Where(go => go.activeInHierarchy)
                    .SelectMany(go => go.Components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour behaviour in running)
                {
                    if (!behaviour.Started && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.Started = true;
                        behaviour.Call("Start");
                    }
                }
                foreach (string step in new[] { "FixedUpdate", "Update" })
                    foreach (MonoBehaviour behaviour in running)
                        if (behaviour.Started && behaviour.gameObject.activeInHierarchy)
                            behaviour.Call(step);
                foreach (GameObject due in GameObject.All.Where(go => go.DestroyAt <= Now).ToList())
                    due.DestroyNow();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
