/*
 * Contract for pooled MonoBehaviours, where T must be the type itself: each object knows its pool
 * and has a Cleanup method.
 */
using UnityEngine;

namespace RallaLia
{
    public interface PoolObjectInstance<T> where T : MonoBehaviour, PoolObjectInstance<T>
    {
        ObjectPool<T> Pool { get; set; }

        void Cleanup();
    }
}
