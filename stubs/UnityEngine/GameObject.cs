// Stand-in for the Unity engine: GameObject, its components and activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        Transform m_Transform;

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.go = this;
            this.components.Add(m_Transform);
            Engine.objects.Add(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// There is no range check here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfField)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy)
            {
                Propagate(!was);
            }
        }

        internal void Propagate(bool active)
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && activeInHierarchy == active)
                {
                    c.OnActivation(active);
                }
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                if (child.gameObject.activeSelfField)
                {
                    child.gameObject.Propagate(active);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return m_Transform as RectTransform ?? ReplaceTransform();
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Component c = Attach(type);
            FillContainers(c);
            if (activeInHierarchy)
            {
                c.OnActivation(true);
            }
            return c;
        }

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        RectTransform ReplaceTransform()
        {
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.localPosition = m_Transform.localPosition;
            rt.localRotation = m_Transform.localRotation;
            rt.localScale = m_Transform.localScale;
            Transform parent = m_Transform.parent;
            if (parent != null)
            {
                parent.children[parent.children.IndexOf(m_Transform)] = rt;
                rt.parentField = parent;
            }
            foreach (Transform child in m_Transform.children)
            {
                child.parentField = rt;
                rt.children.Add(child);
            }
            components[0] = rt;
            m_Transform.destroyed = true;
            m_Transform = rt;
            return rt;
        }

        internal static void FillContainers(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            for (int i = 0; children && i < m_Transform.children.Count; i++)
            {
                m_Transform.children[i].gameObject.Collect(list, true, includeInactive);
            }
        }
    }
}
