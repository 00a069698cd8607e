/*
 * Tables of item effect numbers with one array entry per item level, so Lv1 reads element 0 and
 * Master, equal to Lv6, reads element 5. Most float arrays hold an effect amount, and each int
 * array named _DURATION holds the length of the effect it is named after.
 */
namespace RallaLia.DiceBreaker.Core
{
    // Per item level: index (byte)ItemLevel.
    public class ModifiresData
    {
        /// <summary>
        /// Only Lv1 to Master are valid indexes; None and OUT_OF_STOCK are -1 and name no element.
        /// </summary>
        public float[] INCOME_CHANCE_MODIFIRE_VALUE;
        public float[] LIFE_MODIFIRE_VALUE;
        public float[] ATTACK_TIME_MODIFIRE_VALUE;
        public float[] DEFENSE_CHANCE_MODIFIRE_VALUE;
        public float[] CRITICAL_DAMAGE_CHANCE_MODIFIRE_VALUE;
        public float[] DAMAGE_MODIFIRE_VALUE;
        public float[] POTION_HEALING_AMOUNT;
        public float[] POTION_HEALING_SPEED;
        public float[] POTION_DELAY;
        public float[] SHIELD_DURATION;
        public float[] SPECIAL_ATTACK_DELAY;
        public float[] SPECIAL_ATTACK_DAMAGE;
        /// <summary>
        /// Of the three judgment clock hand effects, only speed has a value array; direction and
        /// motion have only a duration.
        /// </summary>
        public float[] JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE_VALUE;
        public int[] JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE_DURATION;
        public int[] JUDGMENT_CLOCK_HAND_DIRECTION_MODIFIRE_DURATION;
        public int[] JUDGMENT_CLOCK_HAND_MOTION_MODIFIRE_DURATION;
        /// <summary>
        /// Each DECREASE_ and INCREASE_ effect pairs a value array with a _DURATION array, and both
        /// are read at the same level index.
        /// </summary>
        public float[] DECREASE_DAMAGE_MODIFIRE_VALUE;
        public int[] DECREASE_DAMAGE_MODIFIRE_DURATION;
        public float[] DECREASE_DEFENSE_MODIFIRE_VALUE;
        public int[] DECREASE_DEFENSE_MODIFIRE_DURATION;
        public float[] DECREASE_HIT_SECTIONS_MODIFIRE_VALUE;
        public int[] DECREASE_HIT_SECTIONS_MODIFIRE_DURATION;
        public float[] INCREASE_ATTACK_TIME_MODIFIRE_VALUE;
        public int[] INCREASE_ATTACK_TIME_MODIFIRE_DURATION;
        public float[] INCREASE_BONUS_HIT_SECTIONS_MODIFIRE_VALUE;
        public int[] INCREASE_BONUS_HIT_SECTIONS_MODIFIRE_DURATION;
        public float[] INCREASE_CRITICAL_DAMAGE_CHANCE_MODIFIRE_VALUE;
        public int[] INCREASE_CRITICAL_DAMAGE_CHANCE_MODIFIRE_DURATION;
        public float[] INCREASE_DAMAGE_MODIFIRE_VALUE;
        public int[] INCREASE_DAMAGE_MODIFIRE_DURATION;
        public float[] INCREASE_DEFENSE_CHANCE_MODIFIRE_VALUE;
        public int[] INCREASE_DEFENSE_CHANCE_MODIFIRE_DURATION;
        /// <summary>
        /// INCREASE_INITIATIVE_VALUE has no duration partner, unlike the INCREASE_ effects above.
        /// </summary>
        public float[] INCREASE_INITIATIVE_VALUE;
        public int[] HARMONIZER_MODIFIRE_DURATION;
        /// <summary>
        /// Poison is split into a chance, a damage amount and a duration, each with its own entry
        /// per level.
        /// </summary>
        public float[] POISON_CHANCE;
        public float[] POISON_DAMAGE;
        public int[] POISON_DURATION;
    }
}
