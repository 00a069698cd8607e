/*
 * A pooled animated cut effect. It hands itself back to the pool stored in Pool, and its Cleanup
 * rebinds the Animator so the animation restarts from its default state when the instance is
 * reused.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class CutEffect : MonoBehaviour, PoolObjectInstance<CutEffect>
    {
        public void ReturnToPool()
        {
            // Pool must be assigned before this is called, or it throws.
            Pool.ReturnInstance(this);
        }

        public ObjectPool<CutEffect> Pool { get; set;  }

        public void Cleanup()
        {
            GetComponent<Animator>().Rebind();
        }
    }
}
