// Stand-in for the Unity engine: ParticleSystem with its main and emission modules (particles are counted, not drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Every particle lives for this fixed time, which is Unity's default. This stub has no
        /// main.startLifetime to change it.
        /// </summary>
        const float StartLifetime = 5f;
        [SerializeField]
        int m_MaxParticles = 1000;
        [SerializeField]
        float m_Rate = 10f;
        [SerializeField]
        Color m_StartColor = Color.white;
        readonly List<Particle> particles = new List<Particle>();
        bool playing;
        float pending;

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

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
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
            else
            {
                // Activation always calls Play here. Unity starts the system on activation only
                // when main.playOnAwake is set.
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
            if (!playing)
            {
                return;
            }
            for (pending += m_Rate * deltaTime; pending >= 1f; pending -= 1f)
            {
                if (particles.Count < m_MaxParticles)
                {
                    particles.Add(new Particle { remainingLifetime = StartLifetime });
                }
            }
        }

        public struct Particle
        {
            public float remainingLifetime;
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

            public int maxParticles
            {
                get { return system.m_MaxParticles; }
                set { if (system != null) system.m_MaxParticles = value; }
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return system.m_Rate; }
                set { if (system != null) system.m_Rate = value.constant; }
            }
        }
    }
}
