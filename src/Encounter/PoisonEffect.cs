/*
 * A pooled poison particle effect that returns itself to its pool once its particle system and
 * every child system have finished. Cleanup stops the system and its children.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PoisonEffect : MonoBehaviour, PoolObjectInstance<PoisonEffect>
    {
        public ParticleSystem Shuriken;

        public void Awake()
        {
        }

        public void Update()
        {
            // IsAlive(true) includes child systems, so the instance is returned only after all of
            // them have finished.
            if (!Shuriken.IsAlive(true))
            {
                this.Pool.ReturnInstance(this);
            }
        }

        public void Cleanup()
        {
            Shuriken.Stop(true);
        }

        public ObjectPool<PoisonEffect> Pool { get; set; }
    }
}
