// Stand-in of Unity's Object, written from the scripts' use (never from Unity's source).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object, or a MonoBehaviour or ScriptableObject made
    /// with new, equals null. Destroy waits for the end of the frame; Instantiate clones.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Gives engine objects their identity and lifetime, and makes copies of them. Each object
        /// takes the next number from a shared counter as its ID and hash code, and the equality
        /// operators treat an object whose alive flag is off as equal to null. Instantiate copies a
        /// GameObject tree in two passes: CloneTree builds the new objects and records each
        /// original-to-copy pair, then CopyFields fills the new components, so references inside
        /// the tree point at the copies while references outside it are kept. Any other object,
        /// such as a material, is copied field by field with fresh arrays, lists and dictionaries
        /// and given a new ID.
        /// </summary>
        private static int lastId;
        internal int m_InstanceID;
        internal bool m_Alive;
        internal string m_Name;

        public Object()
        {
            m_InstanceID = ++lastId;
            // Components come alive through AddComponent or Instantiate only.
            m_Alive = !(this is Component) && !(this is ScriptableObject);
        }

        internal void MakeAlive()
        {
            if (m_InstanceID == 0)
            {
                m_InstanceID = ++lastId;
            }
            m_Alive = true;
        }

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set
            {
                if (this is Component c)
                {
                    c.gameObject.m_Name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public static bool operator ==(Object x, Object y)
        {
            if ((object)x == null)
            {
                return (object)y == null || !y.m_Alive;
            }
            if ((object)y == null)
            {
                return !x.m_Alive;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => (object)exists != null && exists.m_Alive;

        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;

        public override int GetHashCode() => m_InstanceID;

        public override string ToString() => m_Alive ? name + " (" + GetType().FullName + ")" : "null";

        /// <summary>Destroys obj at the end of the frame; silent on null or destroyed objects.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.pendingDestroy.Add(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, true, position, rotation);

        private static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            if (source == null)
            {
                // An asset (Material ...): a copy with its own arrays, lists and dictionaries.
                Object copy = (Object)original.MemberwiseClone();
                CopyFields(original, copy, typeof(Object), map, true);
                copy.m_InstanceID = 0;
                copy.MakeAlive();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, typeof(Component), map, false);
                }
            }
            root.m_Name = source.m_Name + "(Clone)";
            Transform t = root.transform;
            t.m_LocalScale = source.transform.m_LocalScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            t.position = setPose ? position : source.transform.position;
            t.rotation = setPose ? rotation : source.transform.rotation;
            Engine.Wake(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.m_Name) { layer = source.layer, tag = source.tag };
            go.m_ActiveSelf = source.m_ActiveSelf;
            Transform t = go.transform, st = source.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = Engine.CreateComponent(c.GetType(), go);
                }
            }
            foreach (Transform child in st.m_Children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return go;
        }

        // Engine types copy every field below stopAt; project types follow Unity's serialization rules.
        private static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map, bool engine)
        {
            for (Type t = from.GetType(); t != stopAt && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool all = engine || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (all || IsSerialized(f))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map, all));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            && IsSerializable(f.FieldType, false);

        private static bool IsSerializable(Type t, bool inner)
        {
            if (t.IsArray)
            {
                return !inner && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return !inner && IsSerializable(t.GetGenericArguments()[0], true);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.Assembly == typeof(Object).Assembly)
            {
                return t.IsValueType || t.IsSerializable;
            }
            return t.IsSerializable && !t.IsAbstract && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a when a.Rank == 1:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map, engine), i);
                    }
                    return array;
                case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in l)
                    {
                        list.Add(CopyValue(e, map, engine));
                    }
                    return list;
                case IDictionary d when engine:
                    var dict = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in d)
                    {
                        dict[CopyValue(e.Key, map, engine)] = CopyValue(e.Value, map, engine);
                    }
                    return dict;
            }
            Type t = value.GetType();
            if (engine || t.IsPrimitive || t.IsEnum || t.Assembly == typeof(Object).Assembly)
            {
                return value;
            }
            // A [Serializable] class or struct of the project: a new one with its serialized fields.
            object result = Engine.New(t);
            CopyFields(value, result, typeof(object), map, false);
            return result;
        }
    }
}
