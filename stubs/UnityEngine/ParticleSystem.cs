// Stand-in for the Unity engine: ParticleSystem with its main and emission modules (particles are counted, not drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        int m_MaxParticles = 1000;
        [SerializeField]
        float m_StartLifetime = 5f;
        [SerializeField]
        float m_Rate = 10f;
        [SerializeField]
        bool m_EmissionEnabled = true;
        [SerializeField]
        bool m_Loop = true;
        [SerializeField]
        float m_Duration = 5f;
        [SerializeField]
        bool m_PlayOnAwake = true;
        [SerializeField]
        Color m_StartColor = Color.white;
        readonly List<Particle> particles = new List<Particle>();
        bool playing;
        float elapsed, pending;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool isPlaying
        {
            get { return playing; }
        }

        public int particleCount
        {
            get { return particles.Count; }
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.elapsed = p.playing ? p.elapsed : 0f;
                p.playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.playing = false;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.particles.Clear();
            }
        }

        ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, this.particles.Count);
            this.particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            this.particles.AddRange(new ArraySegment<Particle>(particles, 0, Math.Min(size, particles.Length)));
        }

        internal override void OnActivation(bool active)
        {
            if (!active)
            {
                playing = false;
                particles.Clear();
            }
            else if (m_PlayOnAwake)
            {
                Play(false);
            }
        }

        internal void Simulate(float deltaTime)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle p = particles[i];
                p.remainingLifetime -= deltaTime;
                if (p.remainingLifetime > 0f)
                {
                    particles[i] = p;
                }
                else
                {
                    particles.RemoveAt(i);
                }
            }
            elapsed += deltaTime;
            if (!playing || !m_Loop && elapsed >= m_Duration)
            {
                playing &= particles.Count > 0;
                return;
            }
            for (pending += m_EmissionEnabled ? m_Rate * deltaTime : 0f; pending >= 1f; pending -= 1f)
            {
                if (particles.Count < m_MaxParticles)
                {
                    particles.Add(new Particle { position = transform.position, startLifetime = m_StartLifetime, remainingLifetime = m_StartLifetime });
                }
            }
        }

        public struct Particle
        {
            public Vector3 position;
            public float remainingLifetime;
            public float startLifetime;
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return system.m_StartColor; }
                set { if (system != null) system.m_StartColor = value.color; }
            }

            public MinMaxCurve startLifetime
            {
                get { return system.m_StartLifetime; }
                set { if (system != null) system.m_StartLifetime = value.constant; }
            }

            public int maxParticles
            {
                get { return system.m_MaxParticles; }
                set { if (system != null) system.m_MaxParticles = value; }
            }

            public bool loop
            {
                get { return system.m_Loop; }
                set { if (system != null) system.m_Loop = value; }
            }

            public float duration
            {
                get { return system.m_Duration; }
                set { if (system != null) system.m_Duration = value; }
            }

            public bool playOnAwake
            {
                get { return system.m_PlayOnAwake; }
                set { if (system != null) system.m_PlayOnAwake = value; }
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.m_EmissionEnabled; }
                set { if (system != null) system.m_EmissionEnabled = value; }
            }

            public MinMaxCurve rateOverTime
            {
                get { return system.m_Rate; }
                set { if (system != null) system.m_Rate = value.constant; }
            }
        }
    }
}
