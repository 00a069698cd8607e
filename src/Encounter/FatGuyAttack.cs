/*
 * Runs an opponent attack phase in which sumos drop from a pool at a timed rate. Each sumo that
 * lands raises a counter, and that counter scales both the damage the player takes and a "WEIGHT"
 * animator parameter on a separate avatar. Awake defers reading difficulty settings until
 * BattleManager has initialised. Initialize builds the pool and hooks each sumo's fall and swipe
 * events. Setup resets the counters and swaps in this attack's background, avatar and shield, each
 * attack frame may emit one sumo, and Cleanup returns all sumos and restores the battle
 * background.
 */
using UnityEngine;

using System;
using System.Collections;


namespace RallaLia.DiceBreaker.Encounter
{
    public class FatGuyAttack : OpponentAttack
    {
        public GameObject SumoPrefab;
        public Transform SumoParentTransform;
        /// <summary>
        /// Created in Initialize, so Setup, EmitSumo and Cleanup depend on Initialize having run
        /// first.
        /// </summary>
        private ObjectPool<SwipeSumo> _sumoPool;

		public GameObject Background;
		public GameObject ChibiDiceRangerAvatar;
		public ShieldEffect ChibiDiceRangerShield;
		private Animator _chibiDiceRangerAnimator;
		/// <summary>
		/// Sumos that have fallen and not been swiped away: OnSumoFall adds one, OnSumoSwipe
		/// removes one, and Setup resets it to zero.
		/// </summary>
		private int _sumosCounter;
		private static int WEIGHT_HASH = Animator.StringToHash("WEIGHT");

		/// <summary>
		/// Seconds since the last emission; Setup primes it to SumoEmitRate so the first attack
		/// frame emits at once.
		/// </summary>
		protected float _sumoEmitCounter;
		public float TimeModifire = 1f;
		public float SumoEmitRate = 0.3f;
		[Range(1, 20)]
		public int MaxSumos = 10;

		#region BATTLE MANAGER INITIALIZATION

		public void Awake()
		{
			BattleManager.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			TimeModifire = GameManager.Instance.GetFatGuy_Attack_TimeModifire(BattleManager.Instance.Dificulty);
			SumoEmitRate = GameManager.Instance.GetFatGuyAttack_SumoEmitRate(BattleManager.Instance.Dificulty);
			MaxSumos = GameManager.Instance.GetFatGuyAttack_MaxSumos(BattleManager.Instance.Dificulty);
		}

		#endregion

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			// The callback subscribes this attack to every new sumo's events, so pooled sumos
			// report their falls and swipes here.
			_sumoPool = new ObjectPool<SwipeSumo>(SumoPrefab, 20, (SwipeSumo sumo) =>
			{
				sumo.OnFallDown += OnSumoFall;
				sumo.OnSwipeOut += OnSumoSwipe;
			}, SumoParentTransform);
			_chibiDiceRangerAnimator = ChibiDiceRangerAvatar.GetComponent<Animator>();
			Background.SetActive (false);
			ChibiDiceRangerAvatar.SetActive (false);
		}

		public override float AttackTimeModificator(float time)
		{
			// Lengthens the attack by a fixed amount, e.g. time 5 with TimeModifire 1 gives 6.
			return time + TimeModifire;
		}

		protected virtual void OnSumoFall()
		{
			_sumosCounter++;
			RefreshWeight ();
		}

		protected virtual void OnSumoSwipe()
		{
			_sumosCounter--;
			RefreshWeight ();
		}

		private void RefreshWeight()
		{
			// The float casts avoid integer division, which would give 0 for any count below
			// MaxSumos; e.g. 4 sumos with MaxSumos 10 gives 0.4.
			float weight =(float)_sumosCounter / (float)MaxSumos;
			this._chibiDiceRangerAnimator.SetFloat (WEIGHT_HASH, weight);

		}

		protected override void SuperCriticalAttack(ref Vector2 position)
		{
			base.SuperCriticalAttack(ref position);
			// Every attack grade (super critical, critical, normal) plays the same hit animation
			// on the avatar after the base handling.
			AnimatorHelper.PlayFromBegining (_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);

		}

		protected override void CriticalAttack(ref Vector2 position)
		{
			base.CriticalAttack(ref position);
			AnimatorHelper.PlayFromBegining (_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void NormalAttack(ref Vector2 position)
		{
			base.NormalAttack(ref position);
			AnimatorHelper.PlayFromBegining (_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);

		}

		protected override void DefeatedAttack(ref Vector2 position)
		{
			base.DefeatedAttack(ref position);
			// A defeated attack plays the defense animation instead of the hit.
			AnimatorHelper.PlayFromBegining (_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEFENSE_HASH);

		}

		protected override void DecreasePlayerLife(ref float damage)
		{
			// The multiplier grows exponentially with landed sumos: 0 halves damage (0.5), 1 gives
			// 0.75, 2 gives 1.125, and 10 gives about 28.8.
			float sumoFactor = 0.5f * Mathf.Pow(1.5f, _sumosCounter);
			damage *= sumoFactor;

			base.DecreasePlayerLife(ref damage);			
		}

		protected override void RepeatEveryAttackFrame()
		{
			// Emission runs before the base per-frame work.
			EmitSumo();

			base.RepeatEveryAttackFrame();
		}

		protected override void WhenPlayerIsDefeated()
		{
			// The base method is not called here; the avatar's death animation is played.
			AnimatorHelper.PlayFromBegining (_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEATH_HASH);

		}

		protected void EmitSumo()
		{
			_sumoEmitCounter += Time.deltaTime;

			// At most one sumo is emitted per frame, and none while the counter is at MaxSumos.
			// The timer resets to 0 rather than subtracting the rate, so leftover time is dropped;
			// e.g. a rate of 0.3 at deltaTime 0.02 emits every 15 frames.
			if (_sumosCounter < MaxSumos && _sumoEmitCounter >= SumoEmitRate)
			{
				SwipeSumo sumo = _sumoPool.GetInstance();
				sumo.gameObject.SetActive(true);
				sumo.StartFalling();
				_sumoEmitCounter = 0;
			}
		}

		protected override IEnumerator BeforePlayCoroutine()
		{
			// Fixed delay before the attack starts playing.
			yield return new WaitForSeconds(0.58f);
		}

		public override void Setup()
		{
			_sumoEmitCounter = SumoEmitRate;
			_sumosCounter = 0;
			// With the counter at zero this sets the avatar weight back to 0.
			RefreshWeight();

			_battle.PlayerBehaviour.Hide();
			// The player's shield is replaced by the avatar's shield for the duration of this
			// attack.
			_battle.PlayerBehaviour.Shield = ChibiDiceRangerShield;

			Background.SetActive (true);
			BattleManager.Instance.BattleBackground.Hide();
			ChibiDiceRangerAvatar.SetActive (true);
			// Rebind resets the animator so a previous run's state does not carry over.
			_chibiDiceRangerAnimator.Rebind();
			base.Setup();
		}

		public override void Cleanup()
		{
			// Returns every sumo to the pool; the counter is left alone here because Setup resets
			// it.
			_sumoPool.ReturnAllInstances();

			Background.SetActive (false);
			BattleManager.Instance.BattleBackground.Show();
			ChibiDiceRangerAvatar.SetActive (false);
			base.Cleanup();
		}
    }
}
