// Stand-in of Unity's runtime (objects, messages, frame loop), written from the scripts' use
// (never from Unity's source). Internal: the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// The live objects and the frame loop: fixed steps, Update, coroutines, LateUpdate,
    /// OnAnimatorIK, then the destroys of the frame.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool inFixedUpdate;
        private static double fixedAccumulator;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>An instance built without a constructor, then given its parameterless one if it has it.</summary>
        internal static object New(Type type)
        {
            object o = RuntimeHelpers.GetUninitializedObject(type);
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(o, null);
            return o;
        }

        internal static Component CreateComponent(Type type, GameObject go)
        {
            var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            c.m_GameObject = go;
            try
            {
                type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                    ?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            c.m_GameObject = go;
            c.MakeAlive();
            go.m_Components.Add(c);
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            return c;
        }

        internal static void WakeComponent(Component c)
        {
            if (c.m_Awoken || !c.m_Alive)
            {
                return;
            }
            c.m_Awoken = true;
            c.EngineAwake();
            if (c is MonoBehaviour b)
            {
                // Only Awake is sent here. This stub never sends OnEnable, which Unity sends right
                // after Awake to an enabled behaviour on an active object.
                Send(b, "Awake", null);
            }
        }

        /// <summary>Awake of what has not woken yet: the object first, in component order, then its children.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.Running)
                {
                    return;
                }
                WakeComponent(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.Running)
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                if (go.Running)
                {
                    Wake(go);
                }
            }
            else if (wasActive && !now)
            {
                // Deactivation stops the coroutines but sends no OnDisable, unlike Unity, which
                // sends OnDisable to the behaviours that become inactive.
                StopDeadCoroutines();
            }
        }

        private static void StopDeadCoroutines()
        {
            foreach (Coroutine co in coroutines)
            {
                if (!co.m_Owner.m_Alive || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                }
            }
        }

        /// <summary>
        /// The method of that name declared by the most derived type, private ones included;
        /// it hides any of a base type.
        /// </summary>
        private static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messages[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the message if the behaviour has it; an exception is logged and the loop goes on.</summary>
        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] p = m.GetParameters();
            object[] args = null;
            if (p.Length == 1)
            {
                Type pt = p[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static bool Updatable(MonoBehaviour b) => b.m_Alive && b.enabled && b.gameObject.Running;

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.m_Started && b.m_Awoken && Updatable(b))
                {
                    b.m_Started = true;
                    Send(b, "Start", null);
                }
            }
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.m_Started && Updatable(b) && FindMessage(b.GetType(), message) != null)
                {
                    if (message != "OnAnimatorIK" || b.GetComponent<Animator>() is Animator a && a.enabled)
                    {
                        Send(b, message, null);
                    }
                }
            }
        }

        internal static void Frame(float frameTime)
        {
            Time.BeginFrame(frameTime);
            Input.BeginFrame();
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator + 1e-6 >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.s_FixedTime += Time.fixedDeltaTime;
                RunStarts();
                inFixedUpdate = true;
                Call("FixedUpdate");
                inFixedUpdate = false;
            }
            RunStarts();
            Call("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.m_Done && co.m_Frame < Time.frameCount && Time.s_Time + 1e-6 >= co.m_ResumeAt)
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(co => co.m_Done);
            Call("LateUpdate");
            // Here OnAnimatorIK comes after LateUpdate and is sent once, with its layer argument
            // left at the default 0. Unity calls it during the animation update before LateUpdate,
            // once for each layer that has an IK pass.
            Call("OnAnimatorIK");
            Object[] dying = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in dying)
            {
                DestroyNow(o);
            }
            StopDeadCoroutines();
            coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o.m_Alive)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                // The components are only marked dead, and no OnDisable or OnDestroy is sent.
                // Unity sends OnDestroy to the behaviours of a destroyed object that have been
                // awoken.
                foreach (Component c in go.m_Components)
                {
                    c.m_Alive = false;
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Remove(b);
                    }
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                // A Transform cannot be destroyed on its own. This stub ignores the request
                // silently, while Unity refuses it with a logged error.
                if (c is Transform)
                {
                    return;
                }
                c.gameObject.m_Components.Remove(c);
                if (c is MonoBehaviour b)
                {
                    behaviours.Remove(b);
                }
            }
            o.m_Alive = false;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            fixedAccumulator = 0;
            inFixedUpdate = false;
        }
    }
}
