/*
 * Runs a tap-to-push beam contest. _blend starts at 0, each pointer press adds PlayerPower, and
 * each frame of SimulateAttackCoroutine subtracts OpponentPowerPerSecond scaled by frame time.
 * _blend drives the animator's Blend value and the shake intensity. The coroutine invokes
 * OnPlayerLose when _blend drops below -1 and OnOpponentLose when it rises above 1. Hide stops
 * sound and shaking and deactivates the object two frames later.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using System.Collections;
	
	public class MegaBlastAttack : MonoBehaviour, IPointerDownHandler
	{
		private Animator _animator;
		private Collider2D _collider;
		public AudioClip CLIP_HIT;
		public AudioSource BeamAudioSource;

		private static int VISIBLE_HASH = Animator.StringToHash("Visible");
		private static int BLEND_HASH = Animator.StringToHash("Blend");

		private float _blend;

		public Action
			OnOpponentLose = () => { },
			OnPlayerLose = () => { };

		public float OpponentPowerPerSecond = 0.6F;
		public float PlayerPower = 0.05F;
		public float IntroAnimationDuration = 0.75F;
		private ShakeIt _shakeEffect;

		public GameObject Background;

		public void Awake()
		{
			SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			this.OpponentPowerPerSecond = Singleton<GameManager>.Instance.GetMegaBlastAttack_OpponentPowerPerSecond(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.PlayerPower = Singleton<GameManager>.Instance.GetMegaBlastAttack_PlayerPower(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.IntroAnimationDuration = Singleton<GameManager>.Instance.GetMegaBlastAttack_IntroAnimationDuration(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

			_animator = GetComponent<Animator>();
			// These components are cached only here, so Hide and SimulateAttackCoroutine depend on
			// configuration having run.
			_collider = GetComponent<Collider2D>();
			this._shakeEffect = GetComponent<ShakeIt>();
		}

        public void OnPointerDown(PointerEventData eventData)
        {
			this._blend += PlayerPower;
        }

		public void Show()
		{
			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Hide();

			gameObject.SetActive(true);
			this.Background.SetActive(true);
			_blend = 0F;

			BeamAudioSource.Play();
		}

		public void Hide()
		{
			_blend = 0F;
			_animator.SetFloat(BLEND_HASH, _blend);
			_collider.enabled = false;
			this._shakeEffect.Intensity = 0F;

			BeamAudioSource.Stop();

			// Hide must run while the object is active, because Unity cannot start a coroutine on
			// an inactive object.
			StartCoroutine(DeactivationDelay());
		}

		public void OnBeamsHit()
		{
			Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
		}

		private IEnumerator DeactivationDelay()
		{				
			yield return null;
			_animator.SetBool(VISIBLE_HASH, false);
			yield return null;

			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Show();

			gameObject.SetActive(false);
			this.Background.SetActive(false);
		}

		public IEnumerator SimulateAttackCoroutine()
		{
			_animator.SetBool(VISIBLE_HASH, true);
			_animator.SetFloat(BLEND_HASH, _blend);

			yield return new WaitForSeconds(IntroAnimationDuration);

			// The collider is enabled only after the intro wait, so taps during the intro do not
			// reach OnPointerDown.
			_collider.enabled = true;

			while (true)
			{
				// At 0.6 per second with no taps, _blend passes -1 after about 1.7 seconds. With
				// PlayerPower at 0.05, each tap offsets about 0.08 seconds of decay.
				this._blend -= OpponentPowerPerSecond * Time.deltaTime;
				// Example: a _blend of 0.5 gives an intensity of 0.26.
				this._shakeEffect.Intensity = this._blend / 2F + 0.01F;
				this._animator.SetFloat(BLEND_HASH, this._blend);

				if (this._blend < -1F)
				{
					Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
					OnPlayerLose();
					yield break;
				}

				if (this._blend > 1F)
				{
					Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
					OnOpponentLose();
					yield break;
				}

				yield return null;
			}
		}
	}
}
