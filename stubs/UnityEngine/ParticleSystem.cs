// Stand-in of Unity's ParticleSystem, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Play and stop state worked out from Time.time, with no particles simulated. Play emits until
    /// Stop (or, when not looping, for duration); particles then live startLifetime more, and the
    /// system counts as stopped once they are gone. A new system is stopped and does not play on awake.
    /// </summary>
    public class ParticleSystem : Component
    {
        private float m_Duration = 5;
        private bool m_Loop = true;
        private MinMaxCurve m_StartLifetime = 5;
        private MinMaxCurve m_StartSize = 1;
        private bool m_PlayOnAwake;
        private bool played;
        private float playStart;
        private float stopTime = Mathf.Infinity;
        private List<float> emitTimes = new List<float>();
        private List<ParticleCollisionEvent> pendingCollisions = new List<ParticleCollisionEvent>();

        internal override void EngineAwake()
        {
            if (m_PlayOnAwake)
            {
                Play();
            }
        }

        private float EmitEnd => m_Loop ? stopTime : Mathf.Min(stopTime, playStart + m_Duration);

        public bool isEmitting => played && Time.time < EmitEnd;
        public bool isStopped => !played || Time.time >= EmitEnd + m_StartLifetime.constant;
        public bool isPlaying => !isStopped;

        /// <summary>The particles made by Emit that are still alive.</summary>
        public int particleCount
        {
            get
            {
                emitTimes.RemoveAll(t => Time.time >= t + m_StartLifetime.constant);
                return emitTimes.Count;
            }
        }

        public MainModule main => new MainModule(this);

        /// <summary>Starts emitting; does nothing while already emitting.</summary>
        public void Play()
        {
            if (isEmitting)
            {
                return;
            }
            played = true;
            playStart = Time.time;
            stopTime = Mathf.Infinity;
        }

        /// <summary>Stops emitting; the live particles play out.</summary>
        public void Stop()
        {
            if (isEmitting)
            {
                stopTime = Time.time;
            }
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                emitTimes.Add(Time.time);
            }
        }

        /// <summary>
        /// Moves the queued collision events whose collider is on go (or below it) into collisionEvents
        /// and returns how many there are.
        /// </summary>
        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            foreach (ParticleCollisionEvent e in pendingCollisions)
            {
                for (Transform t = e.colliderComponent.transform; t != null; t = t.parent)
                {
                    if (t == go.transform)
                    {
                        collisionEvents.Add(e);
                        break;
                    }
                }
            }
            pendingCollisions.RemoveAll(collisionEvents.Contains);
            return collisionEvents.Count;
        }

        internal void QueueCollision(ParticleCollisionEvent e) => pendingCollisions.Add(e);

        /// <summary>
        /// The main settings, writing through to their system. Unity refuses a new duration while the
        /// system plays.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_ParticleSystem;

            internal MainModule(ParticleSystem particleSystem)
            {
                m_ParticleSystem = particleSystem;
            }

            public float duration
            {
                get => m_ParticleSystem.m_Duration;
                set
                {
                    if (m_ParticleSystem.isPlaying)
                    {
                        Debug.LogError("Setting the duration while system is still playing is not supported.");
                        return;
                    }
                    m_ParticleSystem.m_Duration = value;
                }
            }

            public bool loop
            {
                set => m_ParticleSystem.m_Loop = value;
            }

            public MinMaxCurve startLifetime
            {
                set => m_ParticleSystem.m_StartLifetime = value;
            }

            public MinMaxCurve startSize
            {
                get => m_ParticleSystem.m_StartSize;
                set => m_ParticleSystem.m_StartSize = value;
            }

            public bool playOnAwake
            {
                set => m_ParticleSystem.m_PlayOnAwake = value;
            }
        }

        /// <summary>
        /// A value that may vary over a particle's life; here always a constant.
        /// </summary>
        public struct MinMaxCurve
        {
            private float m_Constant;

            public MinMaxCurve(float constant)
            {
                m_Constant = constant;
            }

            public float constant => m_Constant;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }

    /// <summary>
    /// One particle hitting a collider.
    /// </summary>
    public struct ParticleCollisionEvent
    {
        private readonly Component m_ColliderComponent;

        /// <summary>
        /// For the host (Unity makes these itself): a hit of system's particles on colliderComponent,
        /// queued on system for its next GetCollisionEvents.
        /// </summary>
        public ParticleCollisionEvent(ParticleSystem system, Component colliderComponent)
        {
            m_ColliderComponent = colliderComponent;
            system.QueueCollision(this);
        }

        public Component colliderComponent => m_ColliderComponent;
    }
}
