// Stand-in for the Unity engine: not Unity, only the members the game's scripts and its host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its children and components (see GameObject.Clone).</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)(original as GameObject).Clone(null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject copy = (original as GameObject).Clone(parent);
            copy.transform.localPosition = parent == null ? position : position - parent.position;
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Removes the object t seconds of game time from now, at the end of that frame.</summary>
        public static void Destroy(Object obj, float t)
        {
            GameObject target = obj as GameObject;
            target.DestroyAt = System.Math.Min(target.DestroyAt, Engine.Now + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            (obj as GameObject).DestroyNow();
        }

        /// <summary>The live GameObjects, or components of type T, in creation order.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            IEnumerable<GameObject> found = GameObject.All.Where(go => includeInactive || go.activeInHierarchy);
            if (typeof(T) == typeof(GameObject))
                return found.Cast<T>().ToArray();
            return found.SelectMany(go => go.Components.OfType<T>()).ToArray();
        }
    }
}
