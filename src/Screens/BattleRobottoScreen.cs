/*
 * Runs a bonus screen where the player must land a set number of hits on a target before the
 * battle summary opens. On navigation it stores the incoming summary context and starts Play. Play
 * first multiplies the context's Cash by a random 2, 3 or 4, then counts hits reported by
 * HitTarget.OnHit; each hit also adds camera shake that Update drains back to zero. After the last
 * needed hit it plays the victory effects, cycles the button colours in an endless coroutine, and
 * two seconds later navigates to BattleSummaryScreen with the same, now modified, context.
 */
using System.Collections;
using UnityEngine;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Encounter;

namespace RallaLia.DiceBreaker.Screens
{
	public class BattleRobottoScreen : GameScreen
	{
		private BattleSummaryScreenContext _battleSummaryScreenContext;

		public ShakeIt CameraShaker;
		public FocusLinesEffect FocusLinesEffect;
		public Animator RobottoAnimator;
		public Animator RobottoScreenAnimator;
		public ParticleSystem CoinsParticles;
		public SpriteRenderer[] Buttons;
		public Color[] ButtonsColors;
		public Color ButtonsOffColor;
		public SpriteRenderer Number;
		public float ChangeColorDelay = 0.1f;
		public int HitsToActivate = 10;
		public AudioClip[] CLIP_HIT;
		public AudioClip CLIP_VICTORY;
		public Sprite Number_2;
		public Sprite Number_3;
		public Sprite Number_4;
		public HitTarget HitTarget;

		private static int ON_HASH = Animator.StringToHash("ON");
		private static int HIT_HASH = Animator.StringToHash("HIT");

		public override bool AddMeToNavigationHistory
		{
			get
			{
				return false;
			}
		}

		private IEnumerator Play()
		{
			this.Initialize();
			int hitCounter = 0;

			HitTarget.OnHit += (_) =>
			{
				RobottoAnimator.SetTrigger(HIT_HASH);
				FocusLinesEffect.EmitOnHit();
				this.CameraShaker.Intensity += 0.3f;
				hitCounter++;
				Singleton<SoundManager>.Instance.PlaySFX(CLIP_HIT);
			};
			HitTarget.Enable();

			// Frame-by-frame wait until the hit handler has counted HitsToActivate hits; with a
			// value of zero or less the victory follows at once.
			while (hitCounter < HitsToActivate)
			{
				yield return null;
			}

			Singleton<SoundManager>.Instance.PlaySFX(CLIP_VICTORY);

			this.CoinsParticles.gameObject.SetActive(true);
			this.RobottoScreenAnimator.SetTrigger(ON_HASH);
			StartCoroutine(this.AnimateButtonsColors());

			yield return new WaitForSeconds(2f);
			Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleSummaryScreen), this._battleSummaryScreenContext);
		}

		public void Update()
		{
			if (this.CameraShaker.Intensity > 0f)
			{
				// Shake decays by 4 per second, so a single hit's 0.3 is gone in about 0.075 s.
				this.CameraShaker.Intensity -= Time.deltaTime * 4f;
			}
			else
			{
				this.CameraShaker.Intensity = 0f;
			}
		}

		/// <summary>
		/// Random.value lies between 0 and 1, so the bands give 2 with chance 0.2, 3 with 0.45 and
		/// 4 with 0.35; for example, Cash 100 with a roll of 0.5 becomes 300. The multiplier is
		/// applied when the screen opens, before any hit.
		/// </summary>
		private void Initialize()
		{
			float random = UnityEngine.Random.value;
			if (random <= 0.2f)
			{
				this.Number.sprite = Number_2;
				this._battleSummaryScreenContext.Cash *= 2;
			}
			else if (random <= 0.65f)
			{
				this.Number.sprite = Number_3;
				this._battleSummaryScreenContext.Cash *= 3;
			}
			else
			{
				this.Number.sprite = Number_4;
				this._battleSummaryScreenContext.Cash *= 4;
			}

			this._battleSummaryScreenContext.CashMultiplied = true;

			for (int i = 0; i < Buttons.Length; i++)
			{
				Buttons[i].color = this.ButtonsOffColor;
			}
		}

		private IEnumerator AnimateButtonsColors()
		{
			// Starting at zero makes the first frame change the colours at once, then again about
			// every ChangeColorDelay seconds.
			float delayCounter = 0f;
			while (true)
			{
				delayCounter -= Time.deltaTime;
				if (delayCounter < 0f)
				{
					this.ChangeButtonsColors();
					delayCounter = ChangeColorDelay;
				}
				yield return null;
			}
		}

		private void ChangeButtonsColors()
		{
			if (this.ButtonsColors == null || this.ButtonsColors.Length == 0 ||
				this.Buttons == null || this.Buttons.Length == 0)
			{
				return;
			}
			for (int i = 0; i < this.Buttons.Length; i++)
			{
				this.Buttons[i].color = ButtonsColors[Random.Range(0, ButtonsColors.Length)];
			}
		}

		public override void OnNavigateTo(object context)
		{
			// For any other context type the as-cast yields null, and Initialize then throws on
			// Cash. The field must be set before StartCoroutine, which runs Play up to its first
			// yield immediately.
			this._battleSummaryScreenContext = context as BattleSummaryScreenContext;
			StartCoroutine(this.Play());
			base.OnNavigateTo(context);
		}
	}
}
