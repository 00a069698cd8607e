/*
 * Runs a skull-swarm attack. On each attack frame a timer emits a pooled flying skull from a
 * random point on a circle, and the skull flies toward the origin. Skulls come from one of two
 * pools, each built from its own prefab with its own speed. Damage comes only from skull hits,
 * which go to the base OnHit, while this class's own OnHit override does nothing. Setup swaps the
 * regular player and background for this attack's background and chibi avatar, and Cleanup
 * restores them and returns the pooled skulls.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;

	public class MasterOfPuppetsAttack : OpponentAttack
	{
		public GameObject SkullPrefab1;
		public GameObject SkullPrefab2;
		public GameObject Background;
		public GameObject ChibiDiceRangerAvatar;
		public ShieldEffect ChibiDiceRangerShield;
		private Animator _chibiDiceRangerAnimator;

		private ObjectPool<FlyingSkull> _skullsPool1;
		private ObjectPool<FlyingSkull> _skullsPool2;
		protected float _skullEmitCounter;
		public float TimeModifire = 1F;
		public float SkullEmitRate = 0.3F;
		public float ChanceToEmitSecondSkull = 0.3F;
		public float EmitCircleRadius = 8F;

		public void Awake()
		{
			SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			this.TimeModifire = Singleton<GameManager>.Instance.GetMasterOfPuppets_Attack_TimeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.SkullEmitRate = Singleton<GameManager>.Instance.GetMasterOfPuppetsAttack_SkullEmitRate(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.ChanceToEmitSecondSkull = Singleton<GameManager>.Instance.GetMasterOfPuppetsAttack_ChanceToEmitSecondSkull(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			this.EmitCircleRadius = Singleton<GameManager>.Instance.GetMasterOfPuppetsAttack_EmitCircleRadius(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

			this.SkullPrefab1.GetComponent<FlyingSkull>().BaseSpeed = Singleton<GameManager>.Instance.GetFlyingSkull_1_Speed(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
			// Speeds are written onto the prefabs before the pools below are built from them.
			this.SkullPrefab2.GetComponent<FlyingSkull>().BaseSpeed = Singleton<GameManager>.Instance.GetFlyingSkull_2_Speed(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

			this._skullsPool1 = new ObjectPool<FlyingSkull>(SkullPrefab1, 50, (skull) =>
			{
				// Every skull from either pool reports its hits to OnSkullHit.
				skull.OnHit = this.OnSkullHit;
			});

			this._skullsPool2 = new ObjectPool<FlyingSkull>(SkullPrefab2, 50, (skull) =>
			{
				skull.OnHit = this.OnSkullHit;
			});
		}

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);

			_chibiDiceRangerAnimator = ChibiDiceRangerAvatar.GetComponent<Animator>();

			Background.SetActive(false);
			ChibiDiceRangerAvatar.SetActive(false);
		}

		public override float AttackTimeModificator(float time)
		{
			return time + this.TimeModifire;
		}

		protected void OnSkullHit(Vector2 position)
		{
			// Calls the base OnHit directly and skips this class's empty override, so the base hit
			// handling runs for skull hits.
			base.OnHit(position);
		}

		/// <summary>
		/// Left empty so hits reaching OnHit through the base attack route are ignored, and only
		/// skulls count.
		/// </summary>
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
			this.TryEmitSkull();
	        base.RepeatEveryAttackFrame();
        }

		protected override void WhenPlayerIsDefeated()
		{
			AnimatorHelper.PlayFromBegining(_chibiDiceRangerAnimator, AvatarBaseBehaviour.DEATH_HASH);
        }

        protected void TryEmitSkull()
        {
	        float z = -2F;

			_skullEmitCounter += Time.deltaTime;
			// On emit the counter resets to zero instead of subtracting the rate, so leftover time
			// is dropped. At a rate of 0.3 and 60 fps, a skull comes about every 18 to 19 frames.
			if (_skullEmitCounter >= this.SkullEmitRate)
			{
				this.EmitSkull(z);
				_skullEmitCounter = 0F;
			}
		}

		private void EmitSkull(float z)
		{
			// Normalizing the random point puts the spawn on the circle's edge, so with radius 8 a
			// skull starts 8 units from the origin.
			var circlePoint = Random.insideUnitCircle.normalized * this.EmitCircleRadius;
			Vector3 position = new Vector3(circlePoint.x, circlePoint.y, z);

			FlyingSkull instance;
			// With ChanceToEmitSecondSkull at 0.3, values up to 0.3 take the second pool, which is
			// about 30% of skulls.
			if (Random.value > this.ChanceToEmitSecondSkull)
			{
				instance = this._skullsPool1.GetInstance();
			}
			else
			{
				instance = this._skullsPool2.GetInstance();
			}

			instance.StartPosition = position;
	        // Start and destination share z = -2, so skulls travel in a flat plane toward the
	        // origin.
	        instance.DestinationPosition = new Vector3(0F, 0F, z);
			instance.transform.position = position;
			instance.gameObject.SetActive(true);
		}

		public override void Setup()
		{
			// Priming the counter to the full rate makes the first attack frame emit a skull at
			// once.
			_skullEmitCounter = this.SkullEmitRate;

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

			this._skullsPool1.ReturnAllInstances();
			this._skullsPool2.ReturnAllInstances();

			base.Cleanup();
		}
	}
}
