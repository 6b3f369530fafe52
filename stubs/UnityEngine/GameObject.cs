// Stand-in of Unity's GameObject, written from the scripts' use (never from Unity's source).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a Transform, then components in the order they were added.
    /// Searches in children or parents skip inactive objects; GetComponent does not.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            m_Transform = (Transform)Engine.CreateComponent(typeof(Transform), this);
            Engine.objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy =>
            m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        internal bool InPrefab => m_Prefab || (m_Transform.m_Parent != null && m_Transform.m_Parent.gameObject.InPrefab);

        /// <summary>Alive, active in the hierarchy and not part of a prefab: it gets messages.</summary>
        internal bool Running => m_Alive && activeInHierarchy && !InPrefab;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            // No OnEnable or OnDisable reaches the behaviours whose activity changes, unlike in
            // Unity.
            Engine.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (required != null && !m_Components.Exists(required.IsInstanceOfType))
                    {
                        AddComponent(required);
                    }
                }
            }
            Component c = Engine.CreateComponent(type, this);
            // A component added to an object that gets messages is woken at once, but only with
            // Awake. Unity also sends OnEnable to an enabled behaviour.
            if (Running)
            {
                Engine.WakeComponent(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>() => m_Components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(found, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found, false);
            return found.ToArray();
        }

        // Depth first, the object itself first, active objects only.
        private void Collect<T>(List<T> found, bool first)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    found.Add(t);
                    if (first)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.Collect(found, first);
                if (first && found.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default;
        }

        /// <summary>Calls the method on every MonoBehaviour of an active object, disabled ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Running)
            {
                return;
            }
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour b && b.m_Alive)
                {
                    received |= Engine.Send(b, methodName, value);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
