/*
 * A pooled floating text effect. BattleFxManager sets its text and position before activating it,
 * and Cleanup rebinds the Animator so a reused instance replays from its default state.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class DamageTextEffect : MonoBehaviour, PoolObjectInstance<DamageTextEffect>
    {
        public Animator _Animator;
        public TextMesh _TextMesh;

        /// <summary>
        /// Write-only. It forwards straight to the TextMesh, so the critical, super critical and
        /// defended pools keep whatever text their prefab carries.
        /// </summary>
        public string Text
        {
            set
            {
                _TextMesh.text = value;
            }
        }

        public void ReturnToPool()
        {
            // Pool must be assigned before this is called, or it throws.
            Pool.ReturnInstance(this);
        }

        public ObjectPool<DamageTextEffect> Pool { get; set;  }

        public void Cleanup()
        {
            _Animator.Rebind();
        }
    }
}
