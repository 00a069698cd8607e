/*
 * Runs a fireball duel. Player taps spend ammo to fire from the tap's position at a fixed height.
 * A coroutine refills ammo over time and fires opponent fireballs from random points on a line at
 * jittered intervals. Pools are built once difficulty settings arrive, and each fireball is linked
 * back to this attack to report hits. Show and Hide toggle the visuals, and Hide also returns all
 * live fireballs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using System;
using System.Collections;

using Random = UnityEngine.Random;


namespace RallaLia.DiceBreaker.Encounter
{
	public class FireballsAttack : MonoBehaviour, IPointerDownHandler
	{
		public GameObject PlayerFireballPrefab;
		public GameObject OpponentFireballPrefab;
		public AudioClip CLIP_FIREBALL ;

		private ObjectPool<Fireball> _playerFireballsPool;
		private ObjectPool<Fireball> _opponentFireballsPool;

		public Vector3 MinPosition;
		public Vector3 MaxPosition;
		public float PlayerEmissionPositionY = -7;
		public float OpponentReloadTime = 0.5f;
		public float OpponentReloadTimeVariation = 0.1f;
		public float PlayerReloadTime = 0.4f;

		public GameObject Background;
		public Visual.FireballAmmo Ammo;

		/// <summary>
		/// Only pointer ids below 1 are accepted, which excludes touches after the first.
		/// </summary>
		private static int MAX_POINTERS_COUNT = 1;
		/// <summary>
		/// Empty defaults let fireballs invoke these even when nothing has subscribed.
		/// </summary>
		public Action OnFireballHitOpponent = () => {};
		public Action OnFireballHitPlayer = () => {};

		#region BATTLE MANAGER INITIALIZATION

		public void Awake()
		{
			BattleManager.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			OpponentReloadTime = GameManager.Instance.GetFireballsAttack_OpponentReloadTime(BattleManager.Instance.Dificulty);
			OpponentReloadTimeVariation = GameManager.Instance.GetFireballsAttack_OpponentReloadTimeVariation(BattleManager.Instance.Dificulty);
			PlayerReloadTime = GameManager.Instance.GetFireballsAttack_PlayerReloadTime(BattleManager.Instance.Dificulty);

			// The callback links each pooled fireball to this attack so its hits reach the two
			// actions above.
			_playerFireballsPool = new ObjectPool<Fireball>(PlayerFireballPrefab, 100, (Fireball fireball) =>
			{
				fireball.ParentAttack = this;
			});
			_opponentFireballsPool = new ObjectPool<Fireball>(OpponentFireballPrefab, 100, (Fireball fireball) =>
			{
				fireball.ParentAttack = this;
			});
		}

		#endregion

		public void OnPointerDown(PointerEventData eventData)
		{
			if (this.Ammo.Value > 0 && eventData.pointerId < MAX_POINTERS_COUNT)
			{
				this.Ammo.Value--;
				EmitPlayerFireball(eventData.pointerCurrentRaycast.worldPosition);
			}
		}

		public IEnumerator SimulateAttackCoroutine()
		{
			float opponentDelay = 0;
			float playerDelay = 0;

			while (true)
			{
				// Reload time only accumulates while ammo is below 4. The inner loop can add
				// several rounds after a long frame and carries over the remainder; e.g. a reload
				// of 0.4 and a 1.0 s gap adds 2 rounds and keeps 0.2.
				if (Ammo.Value < 4)
				{
					playerDelay += Time.deltaTime;

					while (playerDelay >= PlayerReloadTime)
					{
						playerDelay -= PlayerReloadTime;
						Ammo.Value++;
					}
				}

				// The delay starts at 0, so the first frame fires at once. The next interval is
				// the reload plus a random fraction of the variation, e.g. 0.5 + 0.1 × 0.3 = 0.53
				// s.
				opponentDelay -= Time.deltaTime;
				if (opponentDelay <= 0)
				{
					EmitOpponentFireball();

					opponentDelay = OpponentReloadTime + OpponentReloadTimeVariation * UnityEngine.Random.value;
				}

				// One iteration per frame; the loop never ends by itself, so the caller has to
				// stop the coroutine.
				yield return null;
			}
		}

		private void EmitOpponentFireball()
		{
			Fireball newFireball = _opponentFireballsPool.GetInstance();

			// Picks a random point on the segment from MinPosition to MaxPosition.
			newFireball.gameObject.transform.position = Vector3.Lerp(MinPosition, MaxPosition, UnityEngine.Random.value);
			newFireball.gameObject.SetActive(true);
			SoundManager.Instance.PlaySFX(CLIP_FIREBALL);
		}

		private void EmitPlayerFireball(Vector3 position)
		{
			Fireball newFireball = _playerFireballsPool.GetInstance();

			var pos = position;
			// Keeps the raycast's x and z but fires from a fixed height.
			pos.y = PlayerEmissionPositionY;
			newFireball.gameObject.transform.position = pos;
			newFireball.gameObject.SetActive(true);
			SoundManager.Instance.PlaySFX(CLIP_FIREBALL);
		}

		#region MANUAL SWITCH

		public void Show()
		{
			Ammo.gameObject.SetActive(true);
			gameObject.SetActive(true);
			Background.SetActive(true);
			BattleManager.Instance.BattleBackground.Hide();
		}

		public void Hide()
		{
			Ammo.gameObject.SetActive(false);
			// Live fireballs are returned before the object is deactivated.
			ReturnAllFireballs();
			gameObject.SetActive(false);
			Background.SetActive(false);
			BattleManager.Instance.BattleBackground.Show();
		}

		public void ReturnAllFireballs()
		{
			_playerFireballsPool.ReturnAllInstances();
			_opponentFireballsPool.ReturnAllInstances();
		}

		#endregion
	}
}
