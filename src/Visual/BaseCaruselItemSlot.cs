using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public abstract class BaseCaruselItemSlot<T> : MonoBehaviour
    {
        public T Item { get; set; }

        // offset from the selected slot in items: 0 is the selected one
        public float Position { get; set; }

        public virtual void Awake()
        {
        }
    }
}
