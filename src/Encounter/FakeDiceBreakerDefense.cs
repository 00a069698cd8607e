/*
 * Defense phase in which a mummy protects the opponent. Taps on the mummy only award bonus cash
 * and play blocked effects. Each cut counts down the protector hits. When the count reaches zero,
 * the opponent avatar appears, the mummy plays its death animation, the regular Target is enabled
 * and the mummy targets are disabled. Setup hides the opponent, shows the mummy and resets the
 * count; Cleanup shows the avatar and hides the mummy.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System.Collections;
    using UnityEngine;

    public class FakeDiceBreakerDefense : OpponentDefense
    {
        public AudioClip[] CLIP_SWIPE_CUT;
        public OpponentBehaviour FakeDiceBreakerBehaviour;
        /// <summary>
        /// Overwritten from GameManager by difficulty once the battle has initialized.
        /// </summary>
        public int ProtectorHits = 10;
        public GameObject Mummy;

        public Animator MummyTargetAnimator;
        public HitTarget MummyHitTarget;
        public CutTarget MummyCutTarget;

        /// <summary>
        /// Reset to ProtectorHits in each Setup.
        /// </summary>
        private int _protectorHitsLeft;

        public static int IDLE_HASH = Animator.StringToHash("IDLE");
        public static int HIT_HASH = Animator.StringToHash("HIT");
        public static int DEATH_HASH = Animator.StringToHash("DEATH");

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            this.ProtectorHits = Singleton<GameManager>.Instance.GetFakeDiceBreakerDefense_ProtectorHits(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
        }

        public override void Initialize(OpponentBehaviour opponentBehaviour)
        {
            base.Initialize(opponentBehaviour);

            // Plain assignment replaces any handler already set on these targets.
            this.MummyHitTarget.OnHit = OnHitMummy;
            this.MummyCutTarget.OnCut = OnCutMummy;
        }

        private void OnCutMummy()
        {
            // The count drops before the check. With ProtectorHits at 3, the first two cuts play
            // HIT and the third breaks the mummy.
            this._protectorHitsLeft--;
            Singleton<SoundManager>.Instance.PlaySFX(CLIP_SWIPE_CUT);
            if (this._protectorHitsLeft > 0)
            {
                AnimatorHelper.PlayFromBegining(this.MummyTargetAnimator, HIT_HASH);
            }
            else
            {
                this.FakeDiceBreakerBehaviour.TargetAvatar.SetActive(true);
                this.FakeDiceBreakerBehaviour.PlayOnHit();
                AnimatorHelper.PlayFromBegining(this.MummyTargetAnimator, DEATH_HASH);
                // The inherited Target is only enabled here, so the opponent can be hit only after
                // the mummy is gone.
                this.Target.Enable();
                this.MummyHitTarget.Disable();
                this.MummyCutTarget.Disable();
            }
        }

        private void OnHitMummy(Vector2 position)
        {
            // A tap does no damage to the opponent; it only tries to add bonus cash and shows
            // blocked feedback.
            _battle.PlayerTurnData.TryAddBonusCash();
            SingleSceneSingleton<BattleFxManager>.Instance.OnBlockedHit(position);
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_HIT_DEFENDED);
            AnimatorHelper.PlayFromBegining(this.MummyTargetAnimator, HIT_HASH);
        }

        protected override IEnumerator BeforePlayCoroutine()
        {
            // Ends at once, so no pre-play step runs before this defense.
            yield break;
        }

        /// <summary>
        /// Enables only the mummy targets; the opponent's Target waits until the mummy breaks.
        /// </summary>
        protected override void EnableTargets()
        {
            this.MummyHitTarget.Enable();
            this.MummyCutTarget.Enable();
        }

        protected override void DisableTargets()
        {
            this.MummyCutTarget.Disable();
            this.MummyHitTarget.Disable();

            // The base call also disables the inherited targets.
            base.DisableTargets();
        }

        public override void Setup()
        {
            this.FakeDiceBreakerBehaviour.TargetAvatar.SetActive(false);
            this.Mummy.SetActive(true);
            this._protectorHitsLeft = this.ProtectorHits;
            // Everything starts disabled until EnableTargets runs.
            DisableTargets();
        }

        public override void Cleanup()
        {
            this.FakeDiceBreakerBehaviour.TargetAvatar.SetActive(true);
            this.Mummy.SetActive(false);
        }
    }
}
