/*
 * Per-difficulty tuning numbers for opponent specials, grouped by the name part before the first
 * underscore; for example, every LivingWall_ field belongs to one group.
 */
namespace RallaLia.DiceBreaker.Core
{
    // One per DificultyLevel.
    public class OpponentSpecialsData
    {
        /// <summary>
        /// MinDelay and MaxDelay name the two ends of a range, and Count is the only int in this
        /// group.
        /// </summary>
        public float BandageTentacles_MinDelay;
        public float BandageTentacles_MaxDelay;
        public float BandageTentacles_RotationSpeed;
        public int BandageTentacles_Count;
        /// <summary>
        /// CutTarget, SwipeSumo and SwipeTarget each have their own minimum swipe distance and
        /// minimum velocity pair.
        /// </summary>
        public float CutTarget_MinSwipeDistance;
        public float CutTarget_MinVelocity;
        public float DiceBreakerGirlAttack_FireballHitDamageModifire;
        /// <summary>
        /// The two ...WhenLifeIsLessThan fields are compared against life, one for the fireball
        /// attack and one for the mega blast attack.
        /// </summary>
        public float DiceBreakerGirlAttack_UseFireblallAttackWhenLifeIsLessThan;
        public float DiceBreakerGirlAttack_UseMegaBlastAttackWhenLifeIsLessThan;
        /// <summary>
        /// Protector hit counts differ in type: the FakeDiceBreaker value is an int, while the
        /// FatGuy and MasterOfPuppets values are floats.
        /// </summary>
        public int FakeDiceBreakerDefense_ProtectorHits;
        public float FatGuyAttack_SumoEmitRate;
        public int FatGuyAttack_MaxSumos;
        public float FatGuyDefense_ProtectorHits;
        public float FireballsAttack_OpponentReloadTime;
        public float FireballsAttack_OpponentReloadTimeVariation;
        public float FireballsAttack_PlayerReloadTime;
        public float FlyingBullet_Speed;
        public float LivingWall_Dump;
        public float LivingWall_Acceleration;
        public float LivingWall_Treshold;
        public float LivingWall_DisapearTreshold;
        public float LivingWall_SwipeWidth;
        public float MasterOfPuppetsAttack_SkullEmitRate;
        public float MasterOfPuppetsAttack_ChanceToEmitSecondSkull;
        public float MasterOfPuppetsAttack_EmitCircleRadius;
        public float FlyingSkull_1_Speed;
        public float FlyingSkull_2_Speed;
        public float MasterOfPuppetsDefense_ProtectorHits;
        /// <summary>
        /// The mega blast uses a per-second power for the opponent, a single power value for the
        /// player, and an intro duration.
        /// </summary>
        public float MegaBlastAttack_OpponentPowerPerSecond;
        public float MegaBlastAttack_PlayerPower;
        public float MegaBlastAttack_IntroAnimationDuration;
        public float MegaLeaderAttack_BulletEmitRate;
        public float Rocket_SwipeModifire;
        public float Rocket_RocketSpeed;
        public float SwipeSumo_FlyAwaySpeed;
        public float SwipeSumo_MinSwipeDistance;
        public float SwipeSumo_MinVelocity;
        public float SwipeTarget_MinSwipeDistance;
        public float SwipeTarget_MinVelocity;
        /// <summary>
        /// Four numbered tetrahedron defense values; nothing in this class separates them further.
        /// </summary>
        public float TetrahedronDefense_Modifire1;
        public float TetrahedronDefense_Modifire2;
        public float TetrahedronDefense_Modifire3;
        public float TetrahedronDefense_Modifire4;
        /// <summary>
        /// Six per-opponent attack time values, one field for each named opponent, kept apart from
        /// the prefixed groups above.
        /// </summary>
        public float MasterOfPuppets_Attack_TimeModifire;
        public float MegaLeader_Attack_TimeModifire;
        public float FatGuy_Attack_TimeModifire;
        public float MadScientist_Attack_TimeModifire;
        public float FakeDiceBreaker_Attack_TimeModifire;
        public float DiceBreakerGirl_Attack_TimeModifire;
    }
}
