/*
 * Runs a defense phase in which a protector car stands in front of the opponent's target. Taps on
 * the car count down ProtectorHits, and when they run out it switches to a damaged model and
 * becomes swipeable. A swipe with negative velocity hides the protector and enables the base
 * Target. The hit count comes from the difficulty once BattleManager has initialised.
 */
using UnityEngine;

using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class FatGuyDefense : OpponentDefense
    {
		public GameObject ProtectorTargetAvatar;
		public GameObject FreshCar;
		public GameObject DamagedCar;
		public Animator ProtectorTargetAnimator;
		public static int SHOW_HASH = Animator.StringToHash("SHOW");
		public static int HIDE_HASH = Animator.StringToHash("HIDE");
		public AudioClip CLIP_CAR_HIT ;

		public HitTarget ProtectorHitTarget;
		public SwipeTarget ProtectorSwipeTarget;

		/// <summary>
		/// Remaining hits, copied from ProtectorHits at the start of each play.
		/// </summary>
		private float _protectorHitsLeft;
		public float ProtectorHits = 10;


		#region BATTLE MANAGER INITIALIZATION

		public void Awake()
		{
			BattleManager.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			ProtectorHits = GameManager.Instance.GetFatGuyDefense_ProtectorHits(BattleManager.Instance.Dificulty);
		}

		#endregion

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			// Assignment replaces any previous handler rather than adding to it.
			ProtectorHitTarget.OnHit = OnHitProtector;
			ProtectorSwipeTarget.OnSwipe = OnSwipeProtector;
		}

		private void OnSwipeProtector(float velocity)
		{
			// Only negative velocity dismisses the protector; zero or positive swipes are ignored.
			if (velocity < 0)
			{
				AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, HIDE_HASH);
				Target.Enable();
			}
		}

		private void OnHitProtector(Vector2 position)
		{
			// Bonus cash, effects, sound and hit animation happen on every tap, even after the hit
			// count is used up.
			_battle.PlayerTurnData.TryAddBonusCash();
			BattleFxManager.Instance.OnNormalHit(position);
			SoundManager.Instance.PlaySFX(CLIP_CAR_HIT);
			AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.HIT_HASH);

			// With ProtectorHits 10 the tenth hit reaches 0 and swaps the car, and later hits skip
			// this block. The "< 1" test also covers fractional counts: 2.5 becomes 1.5, then 0.5,
			// so the swap happens on the third hit.
			if (_protectorHitsLeft > 0)
			{
				_protectorHitsLeft--;

				if (_protectorHitsLeft < 1)
				{
					FreshCar.SetActive(false);
					DamagedCar.SetActive(true);
					ProtectorSwipeTarget.Enable();
				}
			}
		}

		protected override IEnumerator BeforePlayCoroutine()
		{
			_protectorHitsLeft = ProtectorHits;
			ProtectorTargetAvatar.SetActive(true);
			FreshCar.SetActive(true);
			DamagedCar.SetActive(false);
			// All targets are disabled so nothing responds while the show animation plays.
			DisableTargets();

			yield return StartCoroutine(AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, SHOW_HASH, null));
		}

        protected override void EnableTargets()
        {
            // Only the protector can be hit at first; the main Target stays off until the
            // protector is swiped away.
            ProtectorHitTarget.Enable();
        }

        protected override void DisableTargets()
        {
            ProtectorSwipeTarget.Disable();
			ProtectorHitTarget.Disable();
			base.DisableTargets();
        }

		public override void Cleanup()
		{
			if (ProtectorTargetAvatar.activeSelf)
			{
				ProtectorTargetAvatar.SetActive(false);
			}
            base.Cleanup();
		}
    }
}
