// Stand-in for the Unity engine: not Unity, only the members the game's scripts and its host call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal bool Destroyed;
        internal double DestroyAt = double.MaxValue;
        static int LastInstanceID;
        readonly int InstanceID = ++LastInstanceID;

        public GameObject(string name)
        {
            this.name = name;
            Attach(transform = new Transform());
            All.Add(this);
        }

        public Transform transform { get; }

        public int GetInstanceID()
        {
            return InstanceID;
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return !Destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Notify(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            // Only OnEnable is called here; Unity also calls Awake when a behaviour is added to an
            // active object, and this stub never calls Awake anywhere.
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Call("OnEnable");
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // The search also enters inactive children, unlike Unity, whose GetComponentInChildren
            // by default returns only a component on an active GameObject.
            T found = GetComponent<T>();
            foreach (Transform child in transform.Children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        /// <summary>OnEnable or OnDisable for the behaviours of an object whose activity changed, and of its active children.</summary>
        static void Notify(GameObject changed, bool enabled)
        {
            foreach (MonoBehaviour behaviour in changed.Components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(enabled ? "OnEnable" : "OnDisable");
            foreach (Transform child in changed.transform.Children.ToList())
                if (child.gameObject.activeSelf)
                    Notify(child.gameObject, enabled);
        }

        /// <summary>
        /// Copies this object, its children and their components. A reference from a copied component
        /// to a part of the original points to the same part of the copy.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(this, parent, copies);
            copy.name = name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object part && copies.ContainsKey(part))
                            field.SetValue(component, copies[part]);
                        else if (value is Object[] parts)
                        {
                            Object[] copied = (Object[])parts.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                if (copied[i] != null && copies.ContainsKey(copied[i]))
                                    copied[i] = copies[copied[i]];
                            field.SetValue(component, copied);
                        }
                    }
                }
            }
            if (copy.activeInHierarchy)
                Notify(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.Components.Where(c => !(c is Transform)))
            {
                Component copied = component.Copy();
                copy.Attach(copied);
                copies[component] = copied;
            }
            foreach (Transform child in original.transform.Children)
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Removes the object and its children: they stop running, showing and being found.</summary>
        internal void DestroyNow()
        {
            if (Destroyed)
                return;
            if (activeInHierarchy)
                Notify(this, false);
            transform.parent = null;
            MarkDestroyed(this);
        }

        static void MarkDestroyed(GameObject gone)
        {
            // A destroyed object is only flagged and dropped from All; it still compares unequal
            // to null, unlike Unity, where a destroyed object equals null.
            gone.Destroyed = true;
            All.Remove(gone);
            foreach (Transform child in gone.transform.Children)
                MarkDestroyed(child.gameObject);
        }
    }
}
