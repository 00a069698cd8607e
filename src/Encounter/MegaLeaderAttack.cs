/*
 * Runs a bullet-spray attack. On each attack frame a timer emits a pooled bullet at a random tilt.
 * Bullet hits are handled in OnBulletHit, while this class's own OnHit override does nothing.
 * Setup swaps the regular player and battle background for this attack's background and chibi
 * avatar, and Cleanup restores them and returns the pooled bullets. The pool is built in
 * Initialize, and the timing values come from difficulty once BattleManager has initialized.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;

	public class MegaLeaderAttack : OpponentAttack
	{
		public GameObject BulletPrefab;
		public GameObject Background;
		public GameObject ChibiDiceRangerAvatar;
		public ShieldEffect ChibiDiceRangerShield;
		private Animator _chibiDiceRangerAnimator;

		private ObjectPool<FlyingBullet> _bulletsPool;
		protected float _bulletEmitCounter;
		public float TimeModifire = 1F;
		public float BulletEmitRate = 0.3F;

		public void Awake()
		{
			SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			this.TimeModifire = Singleton<GameManager>.Instance.GetMegaLeader_Attack_TimeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.BulletEmitRate = Singleton<GameManager>.Instance.GetMegaLeaderAttack_BulletEmitRate(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
		}

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			_chibiDiceRangerAnimator = ChibiDiceRangerAvatar.GetComponent<Animator>();

			this._bulletsPool = new ObjectPool<FlyingBullet>(BulletPrefab, 30, (bullet) =>
			{
				// Every pooled bullet reports its hits to OnBulletHit.
				bullet.OnHit = this.OnBulletHit;
			});
	        
			Background.SetActive(false);
			ChibiDiceRangerAvatar.SetActive(false);
		}

		public override float AttackTimeModificator(float time)
		{
			return time + this.TimeModifire;
		}

		protected void OnBulletHit(Vector2 position)
		{
			if (_battle.PlayerTurnData.ShieldIsActive)
			{
				// Only the effect plays here, not DefeatedAttack, so the chibi avatar's defense
				// animation is not triggered.
				this.DefeatedAttackEffect(ref position);
			}
			else
			{
				// Calls this class's override, which runs the base critical handling and then the
				// chibi avatar's hit animation.
				this.CriticalAttack(ref position);
			}
		}

		protected override void OnHit(Vector2 position)
		{
			
        }

		protected override void SuperCriticalAttack(ref Vector2 position)
		{
			base.SuperCriticalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void CriticalAttack(ref Vector2 position)
		{
			base.CriticalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void NormalAttack(ref Vector2 position)
		{
			base.NormalAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.HIT_HASH);
		}

		protected override void DefeatedAttack(ref Vector2 position)
		{
			base.DefeatedAttack(ref position);

			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEFENSE_HASH);
		}
        
		protected override void RepeatEveryAttackFrame()
		{	
			this.TryEmitBullet();
	        base.RepeatEveryAttackFrame();
        }

		protected override void WhenPlayerIsDefeated()
		{
			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEATH_HASH);
        }

        protected void TryEmitBullet()
        {
			_bulletEmitCounter += Time.deltaTime;
			// On emit the counter resets to zero and leftover time is dropped, so with a rate of
			// 0.3 at 60 fps a bullet comes about every 18 to 19 frames.
			if (_bulletEmitCounter >= this.BulletEmitRate)
			{
				this.EmitBullet();
				_bulletEmitCounter = 0F;
			}
		}

		private void EmitBullet()
		{
			FlyingBullet instance = this._bulletsPool.GetInstance();
			// The bullet gets a random z angle between -60 and 60 degrees in place of its old
			// rotation, and its position is not changed here.
			instance.transform.localRotation = Quaternion.Euler(0F, 0F, Random.Range(-60F, 60F));
			instance.gameObject.SetActive(true);
		}

		public override void Setup()
		{
			// Primed to the full rate so the first attack frame emits a bullet at once.
			_bulletEmitCounter = this.BulletEmitRate;

			_battle.PlayerBehaviour.Hide();
			_battle.PlayerBehaviour.Shield = ChibiDiceRangerShield;

			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Hide();
			Background.SetActive(true);
			ChibiDiceRangerAvatar.SetActive(true);

			base.Setup();
		}

		public override void Cleanup()
		{
			SingleSceneSingleton<BattleManager>.Instance.BattleBackground.Show();
			Background.SetActive(false);
			ChibiDiceRangerAvatar.SetActive(false);

			this._bulletsPool.ReturnAllInstances();

			base.Cleanup();
		}
	}
}
