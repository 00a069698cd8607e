/*
 * Base class for battle avatars. It plays the shared Animator states through AnimatorHelper, keeps
 * IsPlayingCinematic set while an intro, knockout or power charge runs, and shows or hides damage
 * sprites from the remaining life fraction. Intro and knockout run as coroutines whose completion
 * delegate clears the flag. Charging sets the flag and leaves it set until StopChargingEnergy is
 * called. Subclasses can override any Play method to use other states.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using RallaLia.DiceBreaker.Core;
    using RallaLia.DiceBreaker.Visual;
    using UnityEngine;

    public abstract class AvatarBaseBehaviour : VisualElement
    {
        public GameObject TargetAvatar;
        public Animator TargetAnimator;

        public ShieldEffect Shield;
        public DamageLevelIndicator[] DamageIndicators;

        /// <summary>
        /// Runtime-only flag that Unity does not serialize. It is true while an intro, knockout or
        /// charge animation is running.
        /// </summary>
        [NonSerialized]
        public bool IsPlayingCinematic;

        /// <summary>
        /// These public static hashes are reused by other classes, such as FakeDiceBreakerAttack,
        /// to drive other animators with the same state names.
        /// </summary>
        public static int IDLE_HASH = Animator.StringToHash("IDLE");
        public static int HIT_HASH = Animator.StringToHash("HIT");
        public static int DEFENSE_HASH = Animator.StringToHash("DEFENSE");
        public static int DEATH_HASH = Animator.StringToHash("DEATH");
        public static int INTRO_HASH = Animator.StringToHash("INTRO");
        public static int POWER_HASH = Animator.StringToHash("POWER");

        public override bool StartAsDeactivated
        {
            get
            {
                return true;
            }
        }

        public virtual void PlayIdle()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, IDLE_HASH);
        }

        /// <summary>
        /// Super critical, critical and normal hits all play HIT here, and only a defended hit
        /// plays DEFENSE; overrides can tell them apart.
        /// </summary>
        public virtual void PlayOnSuperCriticHit()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, HIT_HASH);
        }

        public virtual void PlayOnCriticHit()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, HIT_HASH);
        }

        public virtual void PlayOnDefenseHit()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, DEFENSE_HASH);
        }

        public virtual void PlayOnHit()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, HIT_HASH);
        }

        public virtual void PlayBattleIntro()
        {
            this.IsPlayingCinematic = true;
            // Unlike the hit methods, this runs PlayFromBegining as a coroutine so its delegate
            // can clear the flag once the state has finished.
            StartCoroutine(AnimatorHelper.PlayFromBegining(this.TargetAnimator, INTRO_HASH, delegate
            {
                this.IsPlayingCinematic = false;
            }));
        }

        public virtual void PlayKnockOut()
        {
            this.IsPlayingCinematic = true;
            StartCoroutine(AnimatorHelper.PlayFromBegining(this.TargetAnimator, DEATH_HASH, delegate
            {
                this.IsPlayingCinematic = false;
            }));
        }

        public virtual void PlayChargingEnergy()
        {
            this.IsPlayingCinematic = true;
            // The flag stays true after this call; only StopChargingEnergy resets it.
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, POWER_HASH);
        }

        public virtual void StopChargingEnergy()
        {
            AnimatorHelper.PlayFromBegining(this.TargetAnimator, IDLE_HASH);
            this.IsPlayingCinematic = false;
        }

        public virtual void RefreshDamageIndicators(CharacterTurnData turnData)
        {
            // Current life divided by maximum life from the statistics; for example 30 of 120
            // gives 0.25.
            float lifeLevel = turnData.Life / turnData.Statistics.Life;
            RefreshDamageIndicators(lifeLevel);
        }

        public virtual void RefreshDamageIndicators(float lifeLevel)
        {
            // An indicator is shown only while its MaxLifeLevel is strictly above the life
            // fraction. With thresholds 0.75, 0.5 and 0.25 and a lifeLevel of 0.4, the first two
            // are shown and the third is hidden; at exactly 0.5 the 0.5 indicator is hidden.
            for (int i = 0; i < this.DamageIndicators.Length; i++)
            {
                if (this.DamageIndicators[i].MaxLifeLevel > lifeLevel)
                {
                    this.DamageIndicators[i].Target.enabled = true;
                }
                else
                {
                    this.DamageIndicators[i].Target.enabled = false;
                }
            }
        }
    }
}
