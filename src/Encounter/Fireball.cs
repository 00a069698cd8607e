/*
 * A pooled projectile that moves up each frame if it belongs to the player and down if it belongs
 * to the opponent. On touching a "FireballKiller" collider it reports a hit to its parent attack,
 * and opposing fireballs cancel each other out. Each removal shows a hit effect and returns the
 * fireball to its pool.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class Fireball : MonoBehaviour, PoolObjectInstance<Fireball>
    {
		public bool IsPlayerFireball;
		public float FireballSpeed = 10f;
		[System.NonSerialized]
		public FireballsAttack ParentAttack;
		public AudioClip CLIP_HIT ;

		public void Update ()
		{
			if (IsPlayerFireball)
			{
				// Translate uses local space by default, so the direction follows the object's
				// rotation.
				transform.Translate (0, FireballSpeed * Time.deltaTime, 0);
			}
			else
			{
				transform.Translate (0, -FireballSpeed * Time.deltaTime, 0);
			}
		}

		public void OnTriggerEnter2D(Collider2D collision)
		{
			// The sound plays on every trigger contact, including contacts that have no other
			// effect.
			SoundManager.Instance.PlaySFX(CLIP_HIT);

			if (collision.gameObject.CompareTag("FireballKiller"))
			{
				HitTarget();
			}

			// When a player fireball and an opponent fireball meet, each one returns itself from
			// its own trigger callback.
			if (!IsPlayerFireball && collision.CompareTag("PlayerFireball"))
			{
				ReturnToPool();
			}

			if (IsPlayerFireball && collision.CompareTag("OpponentFireball"))
			{
				ReturnToPool();
			}
		}

		private void HitTarget()
		{
			if (IsPlayerFireball)
			{
				ParentAttack.OnFireballHitOpponent();
			}
			else
			{
				ParentAttack.OnFireballHitPlayer();
			}

			ReturnToPool();
		}

		private void ReturnToPool()
		{
			if (BattleFxManager.Instance != null)
			{
				BattleFxManager.Instance.OnNormalHit(transform.position);
			}

			// This requires Pool to have been assigned.
			Pool.ReturnInstance(this);
		}

		#region ObjectPool

		public ObjectPool<Fireball> Pool { get; set; }

		public void Cleanup()
		{
		}

		#endregion

    }
}
