/*
 * Shows one icon for each kind of modifier active on the player or on the opponent, chosen by
 * IsPlayer. When the message system broadcasts ModifiresListChanged, OnPowerupsChanged rescans
 * that side's modifier list, sets each icon's visibility, and plays an alert if any icon changed.
 * Hide waits until no icon is animating, and a Show that arrives during the wait cancels the
 * pending hide. NotifyOnModifire plays the poison icon's attention animation after a short delay.
 */
using RallaLia.DiceBreaker.Core;
using SimpleMessageSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class PlayerPowerups : VisualElement
    {
        public PowerupIcon DamageUp;
        public PowerupIcon DamageDown;
        public PowerupIcon ClockAlert;
        public PowerupIcon CriticalDamageChanceUp;
        public PowerupIcon DefenseUp;
        public PowerupIcon DefenseDown;
        public PowerupIcon PoisonAlert;
        public PowerupIcon AttackTimeUp;
        public PowerupIcon BonusUp;
        public PowerupIcon Harmonizer;

        public bool IsPlayer;

        /// <summary>
        /// Ids returned by AddListner are kept so that OnDestroy can unregister the same listeners.
        /// </summary>
        private uint _listnerOnPowerupsChangedId;
        private uint _listnerNotifyOnModifireId;

        /// <summary>
        /// Show sets this flag and Hide clears it. DelayedHide checks it after waiting, so a Show
        /// during the wait wins.
        /// </summary>
        private bool _breakeHiding;

        public override bool StartAsDeactivated { get { return false; } }

        private void OnPowerupsChanged(Message m)
        {
            bool dup = false;
            bool ddown = false;
            bool clockAlert = false;
            bool criticalDamageChanceUp = false;
            bool defenseUp = false;
            bool defenseDown = false;
            bool poisonAlert = false;
            bool attackTimeUp = false;
            bool bonusUp = false;
            bool harmonizer = false;

            // IsPlayer picks which side's modifier list is read.
            List<ModifireBase> modifires = IsPlayer ? SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.Modifires : SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData.Modifires;

            // The else-if chain sends each modifier to the first type it matches. Duplicate
            // modifiers only set the same flag again, and types not listed change nothing.
            for (int i = 0; i < modifires.Count; i++)
            {
                if(modifires[i] is IncreaseDamageModifire)
                {
                    dup = true;
                }
                else if(modifires[i] is DecreaseDamageModifire)
                {
                    ddown = true;
                }
                else if(modifires[i] is JudgmentClockHandDirectionModifire || modifires[i] is JudgmentClockHandRandomSpeedModifire || modifires[i] is DecreaseHitSectionsModifire || modifires[i] is JudgmentClockHandSpeedModifire)
                {
                    clockAlert = true;
                }
                else if(modifires[i] is IncreaseCriticalDamageChanceModifire)
                {
                    criticalDamageChanceUp = true;
                }
                else if(modifires[i] is IncreaseDefenseChanceModifire)
                {
                    defenseUp = true;
                }
                else if(modifires[i] is DecreaseDefenseModifire)
                {
                    defenseDown = true;
                }
                else if(modifires[i] is PoisonModifire)
                {
                    poisonAlert = true;
                }
                else if(modifires[i] is IncreaseAttackTimeModifire)
                {
                    attackTimeUp = true;
                }
                else if(modifires[i] is IncreaseBonusHitSectionsModifire)
                {
                    bonusUp = true;
                }else if(modifires[i] is HarmonizerModifire)
                {
                    harmonizer = true;
                }
            }

            // The |= operator does not short-circuit, so every icon is updated, and b becomes true
            // if any icon actually changed. An icon whose parent is inactive reports no change, so
            // no sound plays in that case.
            bool b = DamageUp.SetVisibility(dup);
            b |= DamageDown.SetVisibility(ddown);
            b |= ClockAlert.SetVisibility(clockAlert);
            b |= CriticalDamageChanceUp.SetVisibility(criticalDamageChanceUp);
            b |= DefenseUp.SetVisibility(defenseUp);
            b |= DefenseDown.SetVisibility(defenseDown);
            b |= PoisonAlert.SetVisibility(poisonAlert);
            b |= AttackTimeUp.SetVisibility(attackTimeUp);
            b |= BonusUp.SetVisibility(bonusUp);
            b |= Harmonizer.SetVisibility(harmonizer);
            //play sound
            if(b)
            {
                Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_STATUS_ALERT);
            }
        }

        public void Start()
        {
            // Registered in Start and removed in OnDestroy using the ids stored here.
            _listnerOnPowerupsChangedId = SMS.AddListner(OnPowerupsChanged, MessageType.ModifiresListChanged, false);
            _listnerNotifyOnModifireId = SMS.AddListner(NotifyOnModifire, MessageType.NotifyOnModifire, false);
        }

        public void OnDestroy()
        {
            SMS.RemoveListner(_listnerOnPowerupsChangedId);
            SMS.RemoveListner(_listnerNotifyOnModifireId);
        }

        public override void Show(Action callback = null)
        {
            _breakeHiding = true;

            base.Show(callback);
        }

        public override void Hide(Action callback = null)
        {
            _breakeHiding = false;

            // If any icon is still animating, the hide waits in a coroutine instead of cutting the
            // animation off.
            if(IsBusy())
            {
                StartCoroutine(DelayedHide(callback));
            }
            else
            {
                base.Hide(callback);
            }
        }

        private bool IsBusy()
        {
            return DamageUp.Busy || DamageDown.Busy || ClockAlert.Busy || CriticalDamageChanceUp.Busy || DefenseUp.Busy || DefenseDown.Busy || PoisonAlert.Busy || AttackTimeUp.Busy || BonusUp.Busy || Harmonizer.Busy;
        }

        private IEnumerator DelayedHide(Action callback = null)
        {
            while(IsBusy())
            {
                yield return null;
            }

            // A Show during the wait cancels the hide, but the callback still runs, so a caller
            // waiting on Hide is not left hanging.
            if(_breakeHiding)
            {
                if (callback != null)
                {
                    callback();
                }
                yield break;
            }

            base.Hide(callback);
        }

        private void NotifyOnModifire(Message m)
        {
            // The message is expected to be an ItemTypeMessage, because its value is read without
            // a null check.
            ItemTypeMessage itm = m as ItemTypeMessage;

            StartCoroutine(DelayedNotification(itm.value));
        }

        private IEnumerator DelayedNotification(ItemType type)
        {
            // The 0.4 second delay comes first. Only enable_poisoning produces a notification and
            // camera shake, and every other item type is ignored.
            yield return new WaitForSeconds(0.4f);

            if(type == ItemType.enable_poisoning)
            {
               PoisonAlert.Notify();
               SingleSceneSingleton<BattleFxManager>.Instance.ShakeCamera(0.5f);
            }
        }
    }
}
