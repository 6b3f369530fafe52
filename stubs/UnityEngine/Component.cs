// Stand-in of Unity's Component, Behaviour, MonoBehaviour and coroutines, written from the scripts' use
// (never from Unity's source).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Its lookups are those of its GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;

        public string tag => m_GameObject.tag;

        /// <summary>Called on every component when its object wakes, right before its Awake message.</summary>
        internal virtual void EngineAwake()
        {
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
    }

    /// <summary>
    /// A component that can be enabled. A disabled one gets no Start or updates, but keeps its coroutines.
    /// </summary>
    public class Behaviour : Component
    {
        // Stored inverted so that a component built without running its constructor is enabled.
        internal bool m_Disabled;

        public bool enabled
        {
            get => !m_Disabled;
            set => m_Disabled = !value;
        }

        public bool isActiveAndEnabled => m_Alive && enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Base of the game's scripts; the engine calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield; then the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Routine = routine };
            co.Step();
            if (!co.m_Done)
            {
                Engine.coroutines.Add(co);
            }
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_Done = true;
            }
        }
    }

    /// <summary>
    /// Base of what a coroutine can yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once this many seconds of scaled time have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine; the handle StopCoroutine takes.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_Frame;
        internal double m_ResumeAt;

        internal Coroutine()
        {
        }

        internal void Step()
        {
            try
            {
                m_Done = !m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                m_Done = true;
                Debug.LogException(e);
            }
            m_Frame = Time.frameCount;
            m_ResumeAt = !m_Done && m_Routine.Current is WaitForSeconds w ? Time.s_Time + w.m_Seconds : 0;
        }
    }
}
