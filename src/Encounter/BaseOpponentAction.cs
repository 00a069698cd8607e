/*
 * Common base for opponent actions. It caches the BattleManager, runs the coroutine that each
 * subclass supplies, and offers helpers that pair a sound with BattleFxManager effects at a screen
 * position. The life helpers move damage between the two sides' turn data and broadcast the
 * matching life-changed message. Setup and Cleanup are empty hooks for subclasses.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using System.Collections;
    using UnityEngine;

    public abstract class BaseOpponentAction : MonoBehaviour
    {
        protected BattleManager _battle;

        /// <summary>
        /// Must be called before the life helpers, because they read _battle.
        /// </summary>
        protected void InitializeBase()
        {
            this._battle = SingleSceneSingleton<BattleManager>.Instance;
        }

        protected abstract IEnumerator PlayCoroutine(Action callback);

        protected void SuperCriticalAttackEffect(ref Vector2 position)
        {
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_SUPER_CRITICAL_HIT);
            SingleSceneSingleton<BattleFxManager>.Instance.OnSuperCriticalHit(position);
            SingleSceneSingleton<BattleFxManager>.Instance.ShowSuperCritical(position);
        }

        protected void CriticalAttackEffect(ref Vector2 position)
        {
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_CRITICAL_HIT);
            SingleSceneSingleton<BattleFxManager>.Instance.OnCriticalHit(position);
            SingleSceneSingleton<BattleFxManager>.Instance.ShowCritical(position);
        }

        protected void NormalAttackEffect(ref Vector2 position, ref float damage)
        {
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_HIT);
            SingleSceneSingleton<BattleFxManager>.Instance.OnNormalHit(position);
            SingleSceneSingleton<BattleFxManager>.Instance.ShowDamage(position, damage);
        }

        protected void DefeatedAttackEffect(ref Vector2 position)
        {
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_HIT_DEFENDED);
            SingleSceneSingleton<BattleFxManager>.Instance.OnBlockedHit(position);
            SingleSceneSingleton<BattleFxManager>.Instance.ShowDefended(position);
        }

        /// <summary>
        /// StopAllCoroutines stops every coroutine on this component, including an earlier Play, so
        /// only one PlayCoroutine runs at a time.
        /// </summary>
        public virtual void Play(Action callback)
        {
            this.StopAllCoroutines();
            StartCoroutine(PlayCoroutine(callback));
        }

        /// <summary>
        /// Damage dealt to the opponent is credited to the player's CumulateDamage. For example,
        /// opponent life 100 and damage 12 give 88 life, and the player's CumulateDamage rises by
        /// 12. Life is not clamped.
        /// </summary>
        protected virtual void DecreaseOpponentLife(ref float damage)
        {
            this._battle.OpponentTurnData.Life -= damage;
            this._battle.PlayerTurnData.CumulateDamage += damage;
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.OpponentLifesNumberChanged);
        }

        /// <summary>
        /// Mirror of DecreaseOpponentLife: the player loses life, and the opponent's CumulateDamage
        /// grows by the same amount.
        /// </summary>
        protected virtual void DecreasePlayerLife(ref float damage)
        {
            this._battle.PlayerTurnData.Life -= damage;
            this._battle.OpponentTurnData.CumulateDamage += damage;
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.PlayerLifesNumberChanged);
        }

        /// <summary>
        /// Empty by default, so overrides that call base lose nothing.
        /// </summary>
        public virtual void Setup()
        {
        }

        public virtual void Cleanup()
        {
        }
    }
}
