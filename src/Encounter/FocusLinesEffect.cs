/*
 * Emits burst particles and turns each live particle to point away from the emitter, producing
 * radial focus lines. Emit adds particles and then rewrites all live particles, using a hidden
 * helper GameObject to turn a direction vector into Euler angles.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class FocusLinesEffect : MonoBehaviour
    {
        private ParticleSystem _particleSystem;
        private ParticleSystem.Particle[] _particles;
        private GameObject _helperObject;

        private void Awake()
        {
            // The helper is used only for its transform in CalculateRotation.
            _helperObject = new GameObject("_");
            _particleSystem = GetComponent<ParticleSystem>();
        }

        public void EmitOnHit()
        {
            Emit(12);
        }

        public void Emit(int count)
        {
            _particleSystem.Emit(count);
            ParticlesUpdate();
        }

        private void ParticlesUpdate()
        {
            // The buffer is reused between bursts and reallocated only when it is missing or
            // smaller than the system's particle limit.
            if (_particles == null || _particles.Length < _particleSystem.maxParticles)
            {
                _particles = new ParticleSystem.Particle[_particleSystem.maxParticles];
            }

            int count = _particleSystem.GetParticles(_particles);

            // Every live particle is rotated again, including ones from earlier bursts, not just
            // the ones emitted by this call.
            for (int i = 0; i < count; i++)
            {
                _particles[i].axisOfRotation = Vector3.forward;
                _particles[i].rotation3D = CalculateRotation(ref _particles[i]);
            }

            // Only the first count entries are written back, so leftover slots from earlier bursts
            // are ignored.
            _particleSystem.SetParticles(_particles, count);
        }

        private Vector3 CalculateRotation(ref ParticleSystem.Particle particle)
        {
            // Pointing the helper's right axis along the direction from the emitter to the
            // particle turns that direction into a rotation. For example, a particle straight
            // above the emitter yields a 90° turn about Z.
            _helperObject.transform.right = particle.position - transform.position;
            Vector3 rotation = _helperObject.transform.rotation.eulerAngles;
            // When the angles come out as a turn about Y, that angle is moved to Z and Y is
            // zeroed, so the result is expressed as a turn about Z.
            if (rotation.y > 0)
            {
                rotation.z = rotation.y;
                rotation.y = 0;
            }

            return rotation;
        }
    }
}
