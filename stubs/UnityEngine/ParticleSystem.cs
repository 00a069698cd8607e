// Stand-in for UnityEngine.ParticleSystem (Unity engine): particles are born, stay where born and die; without the prefabs' settings each system plays for a second when enabled (a Behaviour here, so the engine tells it) and each particle lives a second.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Behaviour
    {
        private const float Duration = 1f;
        private const float Lifetime = 1f;

        private readonly List<Particle> _particles = new List<Particle>();
        private bool _playing;
        private float _playTime;
        private float _toEmit;
        private bool _emissionEnabled = true;
        private MinMaxCurve _rate = new MinMaxCurve { constantMin = 10f, constantMax = 10f };

        public ParticleSystem()
        {
            maxParticles = 1000;
        }

        public int maxParticles { get; set; }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        // Play on awake.
        private void OnEnable()
        {
            _particles.Clear();
            _playing = true;
            _playTime = 0f;
            _toEmit = 0f;
        }

        private void Update()
        {
            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                Particle particle = _particles[i];
                particle.remainingLifetime -= Time.deltaTime;
                if (particle.remainingLifetime > 0f)
                {
                    _particles[i] = particle;
                }
                else
                {
                    _particles.RemoveAt(i);
                }
            }
            if (_playing)
            {
                if (_emissionEnabled)
                {
                    // Only constantMax sets the rate here; Unity, with two constants, picks a rate
                    // between constantMin and constantMax.
                    _toEmit += _rate.constantMax * Time.deltaTime;
                    Emit((int)_toEmit);
                    _toEmit -= (int)_toEmit;
                }
                _playTime += Time.deltaTime;
                _playing = _playTime < Duration;
            }
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count && _particles.Count < maxParticles; i++)
            {
                Particle particle = new Particle();
                particle.position = transform.position;
                particle.remainingLifetime = Lifetime;
                _particles.Add(particle);
            }
        }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system._playing || system._particles.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        // Stops emitting; the particles live on.
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system._playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Mathf.Min(particles.Length, _particles.Count);
            _particles.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            _particles.Clear();
            for (int i = 0; i < size && i < maxParticles; i++)
            {
                _particles.Add(particles[i]);
            }
        }

        public struct Particle
        {
            /// <summary>
            /// Unity exposes remainingLifetime as a public property; here it is internal, so game
            /// code cannot set a particle's lifetime.
            /// </summary>
            internal float remainingLifetime;

            public Vector3 position { get; set; }

            public Vector3 axisOfRotation { get; set; }

            public Vector3 rotation3D { get; set; }
        }

        public struct MinMaxCurve
        {
            public float constantMin { get; set; }

            public float constantMax { get; set; }
        }

        // A view of the system's emission settings: changes made through a copy reach the system.
        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public bool enabled
            {
                get { return _system._emissionEnabled; }
                set { _system._emissionEnabled = value; }
            }

            public MinMaxCurve rate
            {
                get { return _system._rate; }
                set { _system._rate = value; }
            }
        }
    }
}
