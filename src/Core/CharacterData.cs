/*
 * One character's statistics as a value type, so assigning it copies every field and edits to a
 * copy never reach the original; Life is a long and the other statistics are floats.
 */
namespace RallaLia.DiceBreaker.Core
{
    public struct CharacterData
    {
        public long Life;
        public float Damage;
        public float DefenseChance;
        public float CriticalDamageChance;
        public float AttackTime;
        public float Initiative;
        public float IncomeChance;
        public float SpecialAttackDamage;
        public float SpecialAttackDelay;
        public float PotionHealingAmount;
        public float PotionHealingSpeed;
        public float PotionDelay;
        public float ShieldDuration;
        public float Attitude;
        public float AttackMinDelay;
        public float AttackMaxDelay;
        public float ChanceToGetDiamond;
    }
}
