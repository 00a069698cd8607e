/*
 * Pooled marker that hands itself back to the pool in Pool, which must be set first; Cleanup
 * rebinds its Animator so a reused marker restarts from its default animation state.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class ClockHandMarker : MonoBehaviour, PoolObjectInstance<ClockHandMarker>
    {
        public ObjectPool<ClockHandMarker> Pool { get; set; }

        public void ReturnToPool()
        {
            Pool.ReturnInstance(this);
        }

        public void Cleanup()
        {
            GetComponent<Animator>().Rebind();
        }
    }
}
