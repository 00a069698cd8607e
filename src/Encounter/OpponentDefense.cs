/*
 * Runs the player's attack turn against the opponent. Initialize wires a HitTarget's OnHit to this
 * component. Each tap is rolled into a shield block, super-critical, critical, defended or normal
 * hit, using the player's damage and critical chance against the opponent's defense chance.
 * Damaging hits lower the opponent's life, may grant the player bonus cash, play the opponent's
 * reaction and an effect, and log to the battle summary. PlayCoroutine shows an opening message,
 * then enables the target. It drains the shared timer until time runs out, _breake is set or the
 * opponent is knocked out, then waits for the closing banner before calling back.
 */
using UnityEngine;
using System;
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentDefense : BaseOpponentAction
    {
        /// <summary>
        /// The source of player taps; its OnHit is replaced with this component's handler in
        /// Initialize.
        /// </summary>
        public HitTarget Target;

        /// <summary>
        /// When set, the turn ends on the next frame just as if time had run out. It is cleared
        /// before the callback.
        /// </summary>
        protected bool _breake;
        protected OpponentBehaviour _opponentBehaviour;

        public virtual void Initialize(OpponentBehaviour opponentBehaviour)
        {
            InitializeBase();
            Target.OnHit = OnHit;
            _opponentBehaviour = opponentBehaviour;
        }

        /// <summary>
        /// Mirrors the opponent attack with the roles swapped. The first roll uses the player's
        /// critical chance, a fresh roll uses the opponent's defense chance, and an active opponent
        /// shield blocks the hit with no damage or summary entry.
        /// </summary>
        protected virtual void OnHit(Vector2 position)
        {
            if (_battle.OpponentTurnData.ShieldIsActive)
            {
                DefeatedAttackEffect(ref position);
                return;
            }

            if (UnityEngine.Random.value <= _battle.PlayerTurnData.Statistics.CriticalDamageChance)
            {
                // Only reached after a critical roll, so the overall super-critical chance is the
                // critical chance times SUPER_CRITIC_CHANCE.
                if (UnityEngine.Random.value <= Core.DiceBreakerRules.SUPER_CRITIC_CHANCE)
                {
                    SuperCriticalAttack(ref position);
                }
                else
                {
                    CriticalAttack(ref position);
                }
            }
            else if (UnityEngine.Random.value <= _battle.OpponentTurnData.Statistics.DefenseChance)
            {
                DefeatedAttack(ref position);
            }
            else
            {
                NormalAttack(ref position);
            }
           
        }

        protected void SuperCriticalAttack(ref Vector2 position)
        {
            var damage = _battle.PlayerTurnData.Statistics.Damage * Core.DiceBreakerRules.SUPER_CRITIC_MODIFIRE;
            DecreaseOpponentLife(ref damage);
            _battle.OpponentBehaviour.PlayOnSuperCriticHit();
            SuperCriticalAttackEffect(ref position);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerSuperCriticalHit();
        }

        protected void CriticalAttack(ref Vector2 position)
        {
            var damage = _battle.PlayerTurnData.Statistics.Damage * Core.DiceBreakerRules.CRITIC_MODIFIRE;
            DecreaseOpponentLife(ref damage);
            _battle.OpponentBehaviour.PlayOnCriticHit();
            CriticalAttackEffect(ref position);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerCriticalHit();
        }

        protected void NormalAttack(ref Vector2 position)
        {
            var damage = _battle.PlayerTurnData.Statistics.Damage;
            DecreaseOpponentLife(ref damage);
            _battle.OpponentBehaviour.PlayOnHit();
            NormalAttackEffect(ref position, ref damage);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerNormalHit();
        }

        protected void DefeatedAttack(ref Vector2 position)
        {
            _battle.OpponentBehaviour.PlayOnDefenseHit();
            DefeatedAttackEffect(ref position);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerDefeatedHit();
        }

        /// <summary>
        /// All three damaging hits pass through here, so each one that lowers the opponent's life
        /// also tries to add bonus cash.
        /// </summary>
        protected override void DecreaseOpponentLife(ref float damage)
        {
            base.DecreaseOpponentLife(ref damage);

            _battle.PlayerTurnData.TryAddBonusCash();
        }

        protected virtual IEnumerator BeforePlayCoroutine()
        {
            yield break;
        }

        protected override IEnumerator PlayCoroutine(Action callback)
        {
            var timer = (_battle.Timer as Visual.TimerElement);

            // The optional intro finishes before the opening message appears.
            yield return StartCoroutine(BeforePlayCoroutine());

            bool infoDone = false;
            _battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("MAKE_HIM_CRY"), () =>
            {
                infoDone = true;
            });

            // Waits for the opening message to finish before going on.
            while (!infoDone)
            {
                yield return null;
            }

            // The target becomes active only after the message, so taps made during it score
            // nothing.
            EnableTargets();

            while (true)
            {
                timer.Value -= Time.deltaTime;

                // A timeout and an early break end the turn the same way. The loop exits without
                // waiting; the wait for the closing message happens after the loop.
                if (timer.Value <= 0 || _breake)
                {
                    timer.Value = 0;
                    DisableTargets();

                    infoDone = false;
                    _battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("ENOUGH"), () =>
                    {
                        infoDone = true;
                    });

                    break;
                }

                // No wait here either; the shared wait after the loop holds the turn until the KO
                // banner reports done.
                if (_battle.OpponentTurnData.Life <= 0)
                {
                    WhenOpponentIsDefeated();

                    
                    yield return new WaitForSeconds(0.5f);

                    infoDone = false;
                    _battle.BattleInfo.ShowKO(() =>
                    {
                        infoDone = true;
                    });


                    break;
                }

                // The AI is told about every frame of the defense, including the time left.
                _battle.OpponentBehaviour.Ai.DuringTheDefense(_battle.OpponentTurnData, _battle.PlayerTurnData, timer.Value);
                yield return null;
            }

            // The special attack button is hidden in both endings before waiting on the banner.
            _battle.BtnUseSpecialAttack.Hide();

            while (!infoDone)
            {
                yield return null;
            }

            _breake = false;
            callback();
        }

        /// <summary>
        /// Targets are disabled first so no further taps register once the opponent is knocked out.
        /// </summary>
        private void WhenOpponentIsDefeated()
        {
            DisableTargets();
            SingleSceneSingleton<BattleFxManager>.Instance.OnDeath();
            SoundManager.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_KO);
            _battle.OpponentBehaviour.PlayKnockOut();
        }

        protected virtual void EnableTargets()
        {
            Target.Enable();
        }

        protected virtual void DisableTargets()
        {
            Target.Disable();
        }
    }
}
