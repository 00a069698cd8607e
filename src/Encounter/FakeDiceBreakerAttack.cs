/*
 * Opponent attack that swaps in a chibi avatar with its own shield and a separate background, then
 * lets the bandage tentacles attack. A tentacle that reaches the player counts as a critical
 * attack at the center of the screen. Each attack-result override runs the base effect and then
 * plays a matching chibi animation. Setup subscribes to the tentacle callbacks and replaces the
 * scenery; Cleanup unsubscribes and restores the battle background.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using RallaLia.DiceBreaker.Visual;
    using UnityEngine;

    public class FakeDiceBreakerAttack : OpponentAttack
    {
        public GameObject Background;
        public GameObject ChibiDiceRangerAvatar;
        public ShieldEffect ChibiDiceRangerShield;
        public BandageTentacles Tentacles;
        public float TimeModifire = 1f;

        private Animator _chibiDiceRangerAnimator;
        private Vector2 _hitPosition;

        public void Awake()
        {
            // A fixed screen-center position in pixels, using integer division and taken once at
            // Awake, that every tentacle hit uses.
            _hitPosition = new Vector2(Screen.width / 2, Screen.height / 2);
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            this.TimeModifire = Singleton<GameManager>.Instance.GetFakeDiceBreaker_Attack_TimeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
        }

        public override void Initialize(OpponentBehaviour opponentBehaviour)
        {
            base.Initialize(opponentBehaviour);
            // The chibi Animator is fetched here, so the attack overrides below depend on
            // Initialize having run.
            this._chibiDiceRangerAnimator = this.ChibiDiceRangerAvatar.GetComponent<Animator>();

            this.Tentacles.gameObject.SetActive(false);
            this.Background.SetActive(false);
            this.ChibiDiceRangerAvatar.SetActive(false);
        }

        public override float AttackTimeModificator(float time)
        {
            return time + this.TimeModifire;
        }

        /// <summary>
        /// Called through each tentacle's OnPlayerHitCallback once Setup has subscribed it.
        /// </summary>
        protected virtual void OnTentacleHit()
        {
            CriticalAttack(ref this._hitPosition);
        }

        protected override void SuperCriticalAttack(ref Vector2 position)
        {
            // Super critical, critical and normal hits all play HIT on the chibi; only a defended
            // hit plays DEFENSE.
            base.SuperCriticalAttack(ref position);
            AnimatorHelper.PlayFromBegining(this._chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
        }

        protected override void CriticalAttack(ref Vector2 position)
        {
            base.CriticalAttack(ref position);
            AnimatorHelper.PlayFromBegining(this._chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
        }

        protected override void NormalAttack(ref Vector2 position)
        {
            base.NormalAttack(ref position);
            AnimatorHelper.PlayFromBegining(this._chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
        }

        protected override void DefeatedAttack(ref Vector2 position)
        {
            base.DefeatedAttack(ref position);
            AnimatorHelper.PlayFromBegining(this._chibiDiceRangerAnimator, AvatarBaseBehaviour.DEFENSE_HASH);
        }

        /// <summary>
        /// Does not call base: the only reaction to defeat here is the chibi's death animation.
        /// </summary>
        protected override void WhenPlayerIsDefeated()
        {
            AnimatorHelper.PlayFromBegining(this._chibiDiceRangerAnimator, AvatarBaseBehaviour.DEATH_HASH);
        }

        public override void Setup()
        {
            this.Tentacles.gameObject.SetActive(true);
            for (int i = 0; i < Tentacles.Tentacles.Length; i++)
            {
                // Subscribed with += here and removed with -= in Cleanup, so a Setup/Cleanup pair
                // leaves no extra handlers.
                Tentacles.Tentacles[i].OnPlayerHitCallback += OnTentacleHit;
            }

            this._battle.PlayerBehaviour.Hide();
            // Shield effects now target the chibi's shield instead of the hidden player avatar.
            this._battle.PlayerBehaviour.Shield = this.ChibiDiceRangerShield;
            
            this.Background.SetActive(true);
            SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Hide();
            this.ChibiDiceRangerAvatar.SetActive(true);

            // base.Setup runs last, after the scenery and tentacles are in place.
            base.Setup();
        }

        public override void Cleanup()
        {
            for (int i = 0; i < Tentacles.Tentacles.Length; i++)
            {
                Tentacles.Tentacles[i].OnPlayerHitCallback -= OnTentacleHit;
            }
            this.Tentacles.gameObject.SetActive(false);
            SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Show();

            this.Background.SetActive(false);
            this.ChibiDiceRangerAvatar.SetActive(false);

            base.Cleanup();
        }
    }
}
