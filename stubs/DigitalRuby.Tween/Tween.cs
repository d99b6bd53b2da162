// Small working replacement for the DigitalRuby tween plug-in, written from this game's calls: float
// tweens by key, advanced each frame with the engine's game time by a behaviour on a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.Tween
{
    public interface ITween<T>
    {
        T CurrentValue { get; }
    }

    public static class TweenScaleFunctions
    {
        public static float Linear(float progress)
        {
            return progress;
        }
    }

    public enum TweenStopBehavior
    {
        Complete
    }

    public class FloatTween : ITween<float>
    {
        internal string Key;
        internal float Start;
        internal float End;
        internal float Duration;
        internal float Elapsed;
        internal Func<float, float> Scale;
        internal Action<ITween<float>> Progress;
        internal Action<ITween<float>> Completion;

        public float CurrentValue { get; internal set; }
    }

    public static class TweenFactory
    {
        static TweenRunner runner;

        /// <summary>
        /// Starts a tween from start to end over duration seconds. A tween still running under the same
        /// key is replaced, and its completion never runs.
        /// </summary>
        public static ITween<float> Tween(string key, float start, float end, float duration, Func<float, float> scaleFunc,
            Action<ITween<float>> progress, Action<ITween<float>> completion)
        {
            if (runner == null || !runner.gameObject.activeInHierarchy)
                runner = new GameObject("TweenFactory").AddComponent<TweenRunner>();
            runner.Tweens.RemoveAll(t => t.Key == key);
            FloatTween tween = new FloatTween { Key = key, Start = start, End = end, Duration = duration, Scale = scaleFunc,
                Progress = progress, Completion = completion, CurrentValue = start };
            runner.Tweens.Add(tween);
            return tween;
        }

        /// <summary>Stops the tween running under key, the one way this game asks for: Complete, which runs it
        /// with its end value, then its completion.</summary>
        public static void RemoveTweenKey(string key, TweenStopBehavior stopBehavior)
        {
            FloatTween tween = runner == null || !runner.gameObject.activeInHierarchy ? null : runner.Tweens.Find(t => t.Key == key);
            if (tween == null)
                return;
            runner.Tweens.Remove(tween);
            tween.CurrentValue = tween.End;
            tween.Progress?.Invoke(tween);
            tween.Completion?.Invoke(tween);
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        internal readonly List<FloatTween> Tweens = new List<FloatTween>();

        /// <summary>Progress runs every frame; at the end it runs with the end value, then completion once.</summary>
        void Update()
        {
            foreach (FloatTween tween in Tweens.ToArray())
            {
                if (!Tweens.Contains(tween))
                    continue;
                tween.Elapsed = Math.Min(tween.Elapsed + Time.deltaTime, tween.Duration);
                bool done = tween.Elapsed >= tween.Duration;
                tween.CurrentValue = done ? tween.End : tween.Start + (tween.End - tween.Start) * tween.Scale(tween.Elapsed / tween.Duration);
                if (done)
                    Tweens.Remove(tween);
                tween.Progress?.Invoke(tween);
                if (done)
                    tween.Completion?.Invoke(tween);
            }
        }
    }
}
