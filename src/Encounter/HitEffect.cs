/*
 * A pooled animated hit spark or lightning flash. It hands itself back to the pool in Pool, and
 * Cleanup rebinds the Animator so a reused instance starts from its default state.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class HitEffect : MonoBehaviour, PoolObjectInstance<HitEffect>
    {
        public void ReturnToPool()
        {
            // Pool must be assigned before this is called, or it throws.
            Pool.ReturnInstance(this);
        }

        public ObjectPool<HitEffect> Pool { get; set;  }

        public void Cleanup()
        {
            GetComponent<Animator>().Rebind();
        }
    }
}
