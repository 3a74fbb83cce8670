// Stand-in for the Unity engine (4.x API): game objects and their components.
// Not Unity's code: a plain host written from what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A prefab asset: not in any scene, gets no messages and is not found.</summary>
        internal bool asset;
        /// <summary>Kept across scene loads (DontDestroyOnLoad on its root).</summary>
        internal bool kept;
        bool active = true;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            Engine.Attach(this, new Transform());
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Activating an object wakes the components in it that never woke.</summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Engine.Wake(this);
        }

        internal void SetActiveQuietly(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Attach(this, component);
            Serializer.Fill(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    return (T)c;
            }
            return null;
        }

        /// <summary>Depth first over this object and its active children.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
            {
                if (c is T && !c.destroyed)
                    found.Add((T)c);
            }
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }
    }
}
