// Stand-in for Unity: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public string name { get; set; } = string.Empty;

        /// <summary>Destroyed at once; like Unity, a destroyed object then compares equal to null.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            obj.m_Destroyed = true;
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                UnityHost.s_Objects.RemoveAll(o => ReferenceEquals(o, go));
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                foreach (Transform child in go.transform.m_Children.ToArray()) Destroy(child.gameObject);
                go.transform.parent = null;
            }
            Component comp = obj as Component;
            if (!ReferenceEquals(comp, null)) comp.gameObject.m_Components.RemoveAll(c => ReferenceEquals(c, comp));
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == (o as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(Object o) { return o != null; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool m_Started;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null) m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value != null) value.m_Children.Add(this);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            UnityHost.s_Objects.Add(this);
        }

        /// <summary>Adds the component and runs its Awake, as Unity does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // Copied once here, so a later rename of the game object leaves components' names
            // unchanged; in Unity a component's name is its object's.
            component.name = name;
            m_Components.Add(component);
            // Only Awake runs here; Unity also calls OnEnable at once when the object is active.
            UnityHost.Invoke(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_Components)
            {
                if (c is T) return (T)c;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in UnityHost.s_Objects)
            {
                // Whole-name match only; Unity also takes a slash path through the hierarchy and
                // skips inactive objects.
                if (go.name == name) return go;
            }
            return null;
        }
    }
}
