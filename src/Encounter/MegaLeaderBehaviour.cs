/*
 * Each turn, Random.value above 0.5 picks StandardAttack and anything else picks SpecialAttack,
 * giving about even odds. InitializeAttack sets up only the slots that are assigned.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;

	public class MegaLeaderBehaviour : OpponentBehaviour
	{
		public OpponentAttack StandardAttack;

		public OpponentAttack SpecialAttack;

		public override void PrepareAttack()
		{
			this.Attack = Random.value > 0.5F ? StandardAttack : SpecialAttack;
		}

		protected override void InitializeAttack()
		{
			if (StandardAttack)
			{
				this.StandardAttack.Initialize(this);
			}

			if (SpecialAttack)
			{
				this.SpecialAttack.Initialize(this);
			}
		}
	}
}
