/*
 * Runs the opponent's attack turn against the player. PlayCoroutine drains the shared battle timer
 * every frame, while SimulateOpponentAttck, started beside it, waits random delays and then fakes
 * a hit at a random point near the screen centre. OnHit turns each hit into a shield block,
 * super-critical, critical, defended or normal outcome. Damaging outcomes lower the player's life,
 * play the avatar's reaction and an effect, may poison the player and log to the battle summary.
 * Initialize must run before play. The turn ends when the timer runs out or the player's life
 * reaches zero, and then the callback fires.
 */
using UnityEngine;
using System;
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttack : BaseOpponentAction
    {
        /// <summary>
        /// Not saved by Unity. SimulateOpponentAttck resets it to false each time it starts.
        /// </summary>
        [NonSerialized]
        public bool IsPlayingCinematic;

        /// <summary>
        /// Radius in screen pixels of the circle around the screen centre where SimulateHit places
        /// simulated hits.
        /// </summary>
        public int HitCircleRadius = 150;
        public Vector2 HitCircleCentreOffset = new Vector2(0, 0);

        /// <summary>
        /// While true, the timer reaching zero does not end PlayCoroutine. It is cleared just
        /// before the turn's callback runs.
        /// </summary>
        protected bool _breakeTimer;
        protected OpponentBehaviour _opponentBehaviour;

        /// <summary>
        /// Sets up the shared base action state (including _battle) before storing the owner, so
        /// the attack can play.
        /// </summary>
        public virtual void Initialize(OpponentBehaviour opponentBehaviour)
        {
            InitializeBase();
            _opponentBehaviour = opponentBehaviour;
        }

        /// <summary>
        /// The default returns the time unchanged; derived attacks can override it to reshape
        /// attack time.
        /// </summary>
        public virtual float AttackTimeModificator(float time)
        {
            return time;
        }

        /// <summary>
        /// The rolls are chained. For example, with CriticalDamageChance 0.2 and DefenseChance 0.3,
        /// a first roll of 0.5 misses the critical branch and a fresh roll is made against defense,
        /// so a defended hit has an overall chance of 0.8 × 0.3 = 0.24. An active player shield is
        /// checked first and stops everything: no damage, poison or summary entry.
        /// </summary>
        protected virtual void OnHit(Vector2 position)
        {
            if (_battle.PlayerTurnData.ShieldIsActive)
            {
                DefeatedAttackEffect(ref position);
                return;
            }

            if (UnityEngine.Random.value <= _battle.OpponentTurnData.Statistics.CriticalDamageChance)
            {
                // This second roll happens only inside the critical branch, so the overall
                // super-critical chance is CriticalDamageChance × SUPER_CRITIC_CHANCE.
                if (UnityEngine.Random.value <= Core.DiceBreakerRules.SUPER_CRITIC_CHANCE)
                {
                    SuperCriticalAttack(ref position);
                }
                else
                {
                    CriticalAttack(ref position);
                }
                
            }
            else if (UnityEngine.Random.value <= _battle.PlayerTurnData.Statistics.DefenseChance)
            {
                DefeatedAttack(ref position);
            }
            else
            {
                NormalAttack(ref position);
            }
            
        }

        protected virtual void SuperCriticalAttack(ref Vector2 position)
        {
            var damage = _battle.OpponentTurnData.Statistics.Damage * Core.DiceBreakerRules.SUPER_CRITIC_MODIFIRE;
            // Damage is passed by ref, so an override such as TetrahedronAttack's can rescale it
            // in place before life is reduced.
            DecreasePlayerLife(ref damage);
            _battle.PlayerBehaviour.PlayOnSuperCriticHit();
            SuperCriticalAttackEffect(ref position);
            TryPoisonPlayer();
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentSuperCriticalHit();
        }

        protected virtual void CriticalAttack(ref Vector2 position)
        {
            var damage = _battle.OpponentTurnData.Statistics.Damage * Core.DiceBreakerRules.CRITIC_MODIFIRE;
            DecreasePlayerLife(ref damage);
            _battle.PlayerBehaviour.PlayOnCriticHit();
            CriticalAttackEffect(ref position);
            TryPoisonPlayer();
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentCriticalHit();
        }

        protected virtual void NormalAttack(ref Vector2 position)
        {
            var damage = _battle.OpponentTurnData.Statistics.Damage;
            DecreasePlayerLife(ref damage);
            _battle.PlayerBehaviour.PlayOnHit();
            // This receives damage after DecreasePlayerLife, so the effect shows any amount an
            // override changed.
            NormalAttackEffect(ref position, ref damage);
            TryPoisonPlayer();
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentNormalHit();
        }

        /// <summary>
        /// A defended hit deals no damage and never tries to poison.
        /// </summary>
        protected virtual void DefeatedAttack(ref Vector2 position)
        {
            _battle.PlayerBehaviour.PlayOnDefenseHit();
            DefeatedAttackEffect(ref position);
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentDefeatedHit();
        }

        /// <summary>
        /// OUT_OF_STOCK means the opponent holds no poisoning item. Otherwise the item's level
        /// picks the chance from GameManager, and a fresh random roll must not exceed it.
        /// </summary>
        protected void TryPoisonPlayer()
        {
            var poisonLevel = _battle.OpponentTurnData.GetLevelOfItemType(RallaLia.DiceBreaker.Core.ItemType.enable_poisoning);

            if (poisonLevel == RallaLia.DiceBreaker.Core.ItemLevel.OUT_OF_STOCK) return;

            var chanceToApply = GameManager.Instance.GetPoisonChance(poisonLevel);
            if (chanceToApply >= UnityEngine.Random.value)
            {
                PoisonPlayer(poisonLevel);
            }
        }


        protected void PoisonPlayer(RallaLia.DiceBreaker.Core.ItemLevel poisonLevel)
        {
            // The poison effect plays only when AddModifire reports that the modifier was added.
            if (_battle.PlayerTurnData.AddModifire(new RallaLia.DiceBreaker.Core.PoisonModifire(poisonLevel, false)))
            {
                SingleSceneSingleton<BattleFxManager>.Instance.OnPoison();
            }
        }


        protected override IEnumerator PlayCoroutine(Action callback)
        {
            var timer = (_battle.Timer as Visual.TimerElement);

            // The optional intro runs to completion before any simulated hits start or the timer
            // drains.
            yield return StartCoroutine(BeforePlayCoroutine());

            // The handle is kept so the hit simulation can be stopped as soon as the turn ends.
            var attack = StartCoroutine(SimulateOpponentAttck());

            while (true)
            {
                // The timer, the hit simulation and the AI all advance on the same frames.
                timer.Value -= Time.deltaTime;

                RepeatEveryAttackFrame();

                // The timer is clamped to zero for display, and the simulation is stopped so no
                // hit lands after time is up.
                if (timer.Value <= 0 && !_breakeTimer)
                {
                    timer.Value = 0;
                    StopCoroutine(attack);

                    break;
                }

                // This is checked after the timer, so on a frame where time runs out the turn ends
                // through the timer branch instead.
                if (_battle.PlayerTurnData.Life <= 0)
                {
                    StopCoroutine(attack);

                    WhenPlayerIsDefeated();

                    // After a half-second pause the KO banner is shown. The loop below waits until
                    // its callback sets infoDone.
                    yield return new WaitForSeconds(0.5f);

                    var infoDone = false;
                    _battle.BattleInfo.ShowKO(() =>
                    {
                        infoDone = true;
                    });

                    while (!infoDone)
                    {
                        yield return null;
                    }

                    break;
                }

                // The AI hears about every frame of the attack, including the time left.
                _battle.OpponentBehaviour.Ai.DuringTheAttack(_battle.OpponentTurnData, _battle.PlayerTurnData, timer.Value);
                yield return null;
            }

            // The flag is reset before the callback so the next turn starts with normal timer
            // handling.
            _breakeTimer = false;
            callback();
        }

        protected virtual void WhenPlayerIsDefeated()
        {
            SingleSceneSingleton<BattleFxManager>.Instance.OnDeath();
            SoundManager.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_KO);
            _battle.PlayerBehaviour.PlayKnockOut();
        }

        protected virtual void RepeatEveryAttackFrame()
        {

        }

        protected virtual IEnumerator BeforePlayCoroutine()
        {
            yield break;
        }

        /// <summary>
        /// Runs until it is stopped. Each wait adds a uniform random delay between AttackMinDelay
        /// and AttackMaxDelay to what remains, so the overshoot of the last frame carries into the
        /// next wait. For example, with min 1 and max 3, a roll of 0.5 waits 2 seconds; ending that
        /// wait at −0.016 makes the next wait 0.016 shorter. The screen centre is captured once,
        /// when the coroutine starts.
        /// </summary>
        public virtual IEnumerator SimulateOpponentAttck()
        {
            IsPlayingCinematic = false;
            var min = _battle.OpponentTurnData.Statistics.AttackMinDelay;
            var max = _battle.OpponentTurnData.Statistics.AttackMaxDelay;
            var screenHalfWidth = Screen.width / 2;
            var screenHalfHeight = Screen.height / 2;

            float randomDelay = 0;

            while (true)
            {
                randomDelay += Mathf.Lerp(min, max, UnityEngine.Random.value);

                while (randomDelay > 0)
                {
                    randomDelay -= Time.deltaTime;
                    yield return null;
                }


                SimulateHit(ref screenHalfWidth, ref screenHalfHeight);
            }
        }

        /// <summary>
        /// insideUnitCircle times HitCircleRadius gives a point within the radius, which is then
        /// shifted to the screen centre. With radius 150 on a 1920×1080 screen, hits land within
        /// 150 px of (960, 540). The half sizes come from integer division, so an odd width rounds
        /// down.
        /// </summary>
        private void SimulateHit(ref int screenHalfWidth, ref int screenHalfHeight)
        {
            Vector2 v = UnityEngine.Random.insideUnitCircle * HitCircleRadius;
            v.x += screenHalfWidth;
            v.y += screenHalfHeight;

            OnHit(v);
        }

        /// <summary>
        /// Stops every coroutine on this component, including PlayCoroutine and the hit simulation,
        /// without invoking the turn's callback.
        /// </summary>
        public virtual void Stop()
        {
            StopAllCoroutines();
        }
    }
}
