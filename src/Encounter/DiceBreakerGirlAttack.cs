/*
 * Opponent attack that chooses between a normal attack, a fireball attack and a mega blast. Lower
 * opponent life unlocks more of these choices. Setup picks the type, shows its sub-attack and
 * hides player UI for it; Cleanup hides that sub-attack again. Fireball hits drain life from
 * either side through the base helpers. A lost mega blast either drives the player's life to -100
 * after a white fade or zeroes the battle timer. All tuning values are read from GameManager by
 * difficulty once the battle has initialized.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System.Collections;
    using RallaLia.DiceBreaker.Core;
    using RallaLia.DiceBreaker.Visual;
    using UnityEngine;

    public class DiceBreakerGirlAttack : OpponentAttack
    {
        /// <summary>
        /// Added to the base attack time; a time of 5 with a modifier of 1 becomes 6.
        /// </summary>
        public float TimeModifire = 1f;
        public float FireballHitDamageModifire = 3f;
        public FireballsAttack FireballsAttack;
        public MegaBlastAttack MegaBlastAttack;

        /// <summary>
        /// Holds this value until SelectAttackType runs in Setup.
        /// </summary>
        private AttackType _currentAttackType = AttackType.MegaBlast;
        /// <summary>
        /// Both thresholds are compared with the opponent's LifeNormalized using a strict
        /// less-than.
        /// </summary>
        public float UseFireblallAttackWhenLifeIsLessThan = 0.8f;
        public float UseMegaBlastAttackWhenLifeIsLessThan = 0.5f;

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            this.TimeModifire = Singleton<GameManager>.Instance.GetDiceBreakerGirl_Attack_TimeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.FireballHitDamageModifire = Singleton<GameManager>.Instance.GetDiceBreakerGirlAttack_FireballHitDamageModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.UseFireblallAttackWhenLifeIsLessThan = Singleton<GameManager>.Instance.GetDiceBreakerGirlAttack_UseFireblallAttackWhenLifeIsLessThan(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.UseMegaBlastAttackWhenLifeIsLessThan = Singleton<GameManager>.Instance.GetDiceBreakerGirlAttack_UseMegaBlastAttackWhenLifeIsLessThan(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
        }

        public override float AttackTimeModificator(float time)
        {
            return time + this.TimeModifire;
        }

        public override void Initialize(OpponentBehaviour opponentBehaviour)
        {
            // Both sub-attacks start inactive, and their result events are wired here to the
            // handlers below.
            base.Initialize(opponentBehaviour);

            this.FireballsAttack.gameObject.SetActive(false);
            this.FireballsAttack.OnFireballHitOpponent += OnFireballHitOpponent;
            this.FireballsAttack.OnFireballHitPlayer += OnFireballHitPlayer;

            this.MegaBlastAttack.gameObject.SetActive(false);
            this.MegaBlastAttack.OnOpponentLose += OnOpponentLoseMegaBlast;
            this.MegaBlastAttack.OnPlayerLose += OnPlayerLoseMegaBlast;
        }

        private void OnPlayerLoseMegaBlast()
        {
            // The player's life is set inside the Cover completion callback, so it drops only
            // after the 0.2 s white fade.
            this._breakeTimer = true;

            Singleton<ScreenTransitionManager>.Instance.Cover(TransitionType.FadeWhite, 0.2f, delegate
            {
                _battle.PlayerTurnData.Life = -100;
            });
        }

        private void OnOpponentLoseMegaBlast()
        {
            // When the opponent loses the mega blast, no damage is dealt here; only the timer's
            // Value is set to 0.
            var timer = _battle.Timer as TimerElement;
            timer.Value = 0;
        }

        private void OnFireballHitPlayer()
        {
            // Fireball damage to the player is opponent Damage × 2 × FireballHitDamageModifire;
            // for example, 10 × 2 × 3 = 60. It is logged as an opponent critical hit.
            var damage = _battle.OpponentTurnData.Statistics.Damage * 2 * FireballHitDamageModifire;
            DecreasePlayerLife(ref damage);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentCriticalHit();
        }

        private void OnFireballHitOpponent()
        {
            // A fireball returned to the opponent deals twice the player's Damage with no
            // difficulty modifier; for example, 8 gives 16.
            var damage = this._battle.PlayerTurnData.Statistics.Damage * 2;
            DecreaseOpponentLife(ref damage);
        }

        public override IEnumerator SimulateOpponentAttck()
        {

            switch (_currentAttackType)
            {
                case AttackType.Fireballs:
                    return this.FireballsAttack.SimulateAttackCoroutine();
                case AttackType.MegaBlast:
                    return this.MegaBlastAttack.SimulateAttackCoroutine();
                default:
                    return base.SimulateOpponentAttck();
            }
        }

        /// <summary>
        /// Fireballs and mega blast skip the base defeat handling, because their outcome is handled
        /// through the sub-attack events.
        /// </summary>
        protected override void WhenPlayerIsDefeated()
        {
            switch (_currentAttackType)
            {
                case AttackType.Fireballs:
                    break;
                case AttackType.MegaBlast:
                    break;
                default:
                    base.WhenPlayerIsDefeated();
                    break;
            }
        }

        public override void Setup()
        {
            // The type must be chosen before the matching sub-attack is shown below.
            SelectAttackType();
            if (_currentAttackType == AttackType.Fireballs)
            {
                FireballsAttack.Show();
                _battle.BtnUseShield.Hide();
                _battle.BtnUsePotion.Hide();
                _battle.PlayerBehaviour.Hide();
            }
            else if (_currentAttackType == AttackType.MegaBlast)
            {
                MegaBlastAttack.Show();
                _battle.PlayerBehaviour.Hide();
                _battle.BtnUseShield.Hide();
                _battle.BtnUsePotion.Hide();
                _battle.PlayerStatus.Hide();
            }
            base.Setup();
        }

        private void SelectAttackType()
        {
            // The integer Random.Range excludes its maximum, and the enum values are 0 to 2. With
            // thresholds 0.8 and 0.5, life 0.9 allows only Normal, 0.6 allows Normal or Fireballs,
            // and 0.4 allows all three.
            int maxAttackTypeAvailable = 1;
            if (_battle.OpponentTurnData.LifeNormalized < UseFireblallAttackWhenLifeIsLessThan)
            {
                maxAttackTypeAvailable = 2;
            }
            if (_battle.OpponentTurnData.LifeNormalized < UseMegaBlastAttackWhenLifeIsLessThan)
            {
                maxAttackTypeAvailable = 3;
            }
            _currentAttackType = (AttackType)Random.Range(0, maxAttackTypeAvailable);
        }

        public override void Cleanup()
        {
            // Hides only the sub-attack that Setup showed; a Normal attack has nothing extra to
            // hide.
            if (_currentAttackType == AttackType.Fireballs)
            {
                FireballsAttack.Hide();
            }
            else if (_currentAttackType == AttackType.MegaBlast)
            {
                MegaBlastAttack.Hide();
            }
            base.Cleanup();
        }

        /// <summary>
        /// The order matters: SelectAttackType casts 0, 1 and 2 to these values, so reordering
        /// changes which attacks low life unlocks.
        /// </summary>
        private enum AttackType
        {
            Normal,
            Fireballs,
            MegaBlast
        }
    }
}
