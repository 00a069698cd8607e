/*
 * Runs a rocket attack against a chibi avatar that takes the player's place. Setup hides the
 * regular player and battle background, shows this attack's own background and avatar, restarts
 * the rocket and starts its looping audio, and Cleanup undoes those steps. Hits go through the
 * base attack flow, and each outcome also plays a hit, defense or death animation on the chibi
 * avatar. When the rocket reaches its destination, the attack plays a hit sound, stops the loop,
 * starts a white screen cover and sets the player's life from its callback.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;

	public class MadScientistAttack : OpponentAttack
	{
		public AudioClip CLIP_ROCKET_HIT;

		public AudioSource RocketAudioSource;

		public GameObject Background;

		public Rocket Rocket;

		public GameObject ChibiDiceRangerAvatar;

		public ShieldEffect ChibiDiceRangerShield;

		private Animator _chibiDiceRangerAnimator;

		public float TimeModifire = 1F;

		public void Awake()
		{
			// Difficulty is read only after BattleManager finishes initializing, because
			// GetConfiguration needs its Dificulty value.
			SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			this.TimeModifire = Singleton<GameManager>.Instance.GetMadScientist_Attack_TimeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
		}

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			_chibiDiceRangerAnimator = ChibiDiceRangerAvatar.GetComponent<Animator>();

			this.Rocket.gameObject.SetActive(false);
			// Within this class, this subscription is the only route into
			// OnRocketReachDestination.
			this.Rocket.OnReachDestiny += OnRocketReachDestination;

			Background.SetActive(false);
			ChibiDiceRangerAvatar.SetActive(false);
		}

		public override float AttackTimeModificator(float time)
		{
			// Adds a fixed amount to the incoming time, so time 5 with TimeModifire 1 returns 6.
			return time + this.TimeModifire;
		}

		public void OnRocketReachDestination()
		{
			_breakeTimer = true;
			Singleton<SoundManager>.Instance.PlaySFX(CLIP_ROCKET_HIT);
			RocketAudioSource.Stop();
			Singleton<ScreenTransitionManager>.Instance.Cover(TransitionType.FadeWhite, 0.2F,
			() =>
			{
				// This is passed as the Cover callback, so it runs when the transition manager
				// invokes it rather than at once.
				this._battle.PlayerTurnData.Life = -100F;
			});
		}

		protected override void SuperCriticalAttack(ref Vector2 position)
		{
			base.SuperCriticalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void CriticalAttack(ref Vector2 position)
		{
			base.CriticalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void NormalAttack(ref Vector2 position)
		{
			base.NormalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void DefeatedAttack(ref Vector2 position)
		{
			base.DefeatedAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEFENSE_HASH);
		}

		protected override void WhenPlayerIsDefeated()
		{
			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEATH_HASH);
		}

		public override void Setup()
		{
			Rocket.Restart();
			this.Rocket.gameObject.SetActive(true);
			Rocket.Enable();

			_battle.PlayerBehaviour.Hide();
			// Shield effects now go to the chibi avatar's shield, since the regular player is
			// hidden.
			_battle.PlayerBehaviour.Shield = ChibiDiceRangerShield;

			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Hide();
			Background.SetActive(true);
			ChibiDiceRangerAvatar.SetActive(true);

			RocketAudioSource.Play();

			// base.Setup runs last, so the scene swap is in place before the base attack flow
			// starts.
			base.Setup();
		}

		public override void Cleanup()
		{
			this.Rocket.Disable();
			this.Rocket.gameObject.SetActive(false);
			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Show();
			Background.SetActive(false);
			ChibiDiceRangerAvatar.SetActive(false);

			base.Cleanup();
		}
	}
}
