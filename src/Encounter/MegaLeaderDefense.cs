/*
 * Puts a wall in front of the opponent. Hits on the wall target are passed to the wall and play
 * the defeated-attack effect. Ordinary hits only count once the wall reports that it is inactive.
 */
namespace RallaLia.DiceBreaker.Encounter
{
	using UnityEngine;

	public class MegaLeaderDefense : OpponentDefense
	{
		public LivingWall Wall;
		public HitTarget WallHitTarget;

		public override void Initialize(OpponentBehaviour opponentBehaviour)
		{
			base.Initialize(opponentBehaviour);
			WallHitTarget.OnHit = OnWallHit;
		}
        
        private void OnWallHit(Vector2 position)
        {
			this.Wall.OnHit();
			DefeatedAttackEffect(ref position);
        }

        protected override void OnHit(Vector2 position)
        {
			if (this.Wall.WallIsActive == false)
			{
				base.OnHit(position);
			}
        }
        
        protected override void EnableTargets()
        {
	        this.WallHitTarget.Enable();
	        base.EnableTargets();
        }

        protected override void DisableTargets()
        {
	        this.WallHitTarget.Disable();
	        base.DisableTargets();
        }

        public override void Setup()
		{
			var wallPosition = Wall.transform.localPosition;
			// Each Setup moves the wall back to local x -10, keeping its y and z, before
			// activating it.
			wallPosition.x = -10;
			this.Wall.transform.localPosition = wallPosition;
			Wall.gameObject.SetActive(true);
			base.Setup();
		}

		public override void Cleanup()
		{
			Wall.gameObject.SetActive(false);
			base.Cleanup();
		}
	}
}
