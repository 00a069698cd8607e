/*
 * Puts a protector in front of the opponent's regular targets. While ProtectorHits stays above
 * zero, only the protector's hit target is enabled. Each hit on it rolls normal, critical or
 * super-critical damage, adds that damage to the turn's cumulative damage and subtracts it from
 * ProtectorHits. When ProtectorHits reaches zero, the protector plays its death animation and the
 * regular targets are enabled instead. Cleanup here leaves ProtectorHits as it is, so a broken
 * protector is not shown again by BeforePlayCoroutine.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;
	using System.Collections;

	public class MasterOfPuppetsDefense : OpponentDefense
	{
	    public GameObject ProtectorTargetAvatar;
        public Animator ProtectorTargetAnimator;
		public HitTarget ProtectorHitTarget;
		public float ProtectorHits = 100F;

        public void Awake()
		{
			SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			this.ProtectorHits = Singleton<GameManager>.Instance.GetMasterOfPuppetsDefense_ProtectorHits(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
		}

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			this.ProtectorHitTarget.OnHit = this.OnHitProtector;
        }

        protected void OnHitProtector(Vector2 position)
        {
	        // The first roll is against CriticalDamageChance. Among criticals, a second roll
	        // against SUPER_CRITIC_CHANCE picks a super-critical hit.
	        if (Random.value <= _battle.PlayerTurnData.Statistics.CriticalDamageChance)
	        {
		        if (Random.value <= Core.DiceBreakerRules.SUPER_CRITIC_CHANCE)
		        {
			        float damage = _battle.PlayerTurnData.Statistics.Damage * Core.DiceBreakerRules.SUPER_CRITIC_MODIFIRE;

			        _battle.PlayerTurnData.CumulateDamage += damage;
			        _battle.PlayerTurnData.TryAddBonusCash();

			        AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.HIT_HASH);

			        SuperCriticalAttackEffect(ref position);

			        this.ProtectorHits -= damage;
		        }
		        else
		        {
			        float damage = _battle.PlayerTurnData.Statistics.Damage * Core.DiceBreakerRules.CRITIC_MODIFIRE;

			        _battle.PlayerTurnData.CumulateDamage += damage;
			        _battle.PlayerTurnData.TryAddBonusCash();

			        AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.HIT_HASH);

			        CriticalAttackEffect(ref position);

			        this.ProtectorHits -= damage;
		        }
	        }
	        else
	        {
		        float damage = _battle.PlayerTurnData.Statistics.Damage;

		        _battle.PlayerTurnData.CumulateDamage += damage;
		        _battle.PlayerTurnData.TryAddBonusCash();

		        AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.HIT_HASH);

		        // damage is passed by ref, so whatever value NormalAttackEffect leaves in it is
		        // what gets subtracted below.
		        NormalAttackEffect(ref position, ref damage);

		        this.ProtectorHits -= damage;
            }

	        // Example: with ProtectorHits at 100 and 10 damage per hit, the tenth hit brings it to
	        // 0 and breaks the protector.
	        if (this.ProtectorHits <= 0F)
	        {
		        AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.DEATH_HASH);
		        this.EnableTargets();
            }
        }

        protected override IEnumerator BeforePlayCoroutine()
        {
	        // Skipped once ProtectorHits is at or below zero, so a broken protector does not
	        // reappear.
	        if (this.ProtectorHits > 0F)
	        {
		        this.ProtectorTargetAvatar.SetActive(true);
		        yield return StartCoroutine(AnimatorHelper.PlayFromBegining(ProtectorTargetAnimator, AvatarBaseBehaviour.INTRO_HASH, null));
	        }
        }

        protected override void EnableTargets()
        {
	        if (this.ProtectorHits > 0F)
	        {
		        this.ProtectorHitTarget.Enable();
		        // Calls base.DisableTargets rather than this class's override, which would also
		        // disable the protector target.
		        base.DisableTargets();
	        }
	        else
	        {
				base.EnableTargets();
		        this.ProtectorHitTarget.Disable();
	        }
        }

        protected override void DisableTargets()
        {
	        this.ProtectorHitTarget.Disable();
	        base.DisableTargets();
        }

        public override void Cleanup()
        {
	        if (this.ProtectorTargetAvatar.activeSelf)
	        {
		        this.ProtectorTargetAvatar.SetActive(false);
	        }
			
			base.Cleanup();
		}
	}
}
