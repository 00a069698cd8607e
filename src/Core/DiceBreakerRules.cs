/*
 * Static game rules: scoring six dice into an attack-time value, capping how many dice may be
 * redrawn, folding equipment bonuses into character statistics, and deciding whether two items may
 * merge. Scoring shifts faces to 1..6 and checks the special patterns before falling back to
 * per-face counts. Statistic bonuses take their amounts from GameManager per item level.
 */
using RallaLia.DiceBreaker.Core;
using System;
using System.Linq;
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public static class DiceBreakerRules
    {
        public const float CRITIC_MODIFIRE = 2f;
        public const float SUPER_CRITIC_CHANCE = 0.1f;
        public const float SUPER_CRITIC_MODIFIRE = 5f;


        /// <summary>
        /// Sets the length of the value arrays built here and in CharacterTurnData, but the scoring
        /// methods read exactly indices 0..5, so changing it alone does not change how many dice
        /// are scored.
        /// </summary>
        public const int EQUIPMENT_SIZE = 6;
        public const int BAG_SIZE = 30;
        public const int NUMBER_OF_DIFICULTY_LEVELS = 3;

        public const int MEGA_BOX_SIZE = 9;
        public const int LARGE_BOX_SIZE = 5;
        public const int SMALL_BOX_SIZE = 3;

        public static float CountAttackTime(DiceRoll[] dices)
        {
            // Dice with a Negative test contribute their rolled Value, all others their
            // DesiredValue; slots beyond dices.Length keep the enum's default value.
            DiceValue[] values = new DiceValue[EQUIPMENT_SIZE];
            for (int i = 0; i < dices.Length; i++)
            {
                values[i] = (dices[i].TestStatus == DiceRoll.Status.Negative)
                                 ? dices[i].Value : dices[i].DesiredValue;
            }
            // Scaled by 0.1, so a score of 30 adds 3 to attack time.
            return CountResults(values) * 0.1f;
        }
        public static int CountResults(DiceRoll[] dices)
        {
            // Uses only the rolled Value of the first six entries, ignoring DesiredValue and test
            // status.
            return CountResults(new DiceValue[] { dices[0].Value, dices[1].Value, dices[2].Value, dices[3].Value, dices[4].Value, dices[5].Value });
        }
        public static int CountResults(DiceValue[] dices)
        {
            // Shifts each enum value by one so faces read 1..6; each shifted value later indexes
            // valueCounts, so it must fall in 0..6 or the access throws.
            var values = new int[]{
                (int) dices[0]+1, (int) dices[1]+1, (int) dices[2]+1, (int) dices[3]+1,
                (int) dices[4]+1, (int) dices[5]+1,};
            Array.Sort(values);
            // A full straight scores 30, above the 21 the per-face table would give.
            if (values[0] == 1 && values[1] == 2 && values[2] == 3 && values[3] == 4 && values[4] == 5 && values[5] == 6)
            {
                return 30;
            }
            // Three consecutive pairs a,a,a+1,a+1,a+2,a+2 score 12a + 12; for example 2,2,3,3,4,4
            // gives 36 instead of 21 from the table.
            if (values[0] == values[1] && (values[2] == (values[1] + 1)) && values[2] == values[3] && (values[4] == (values[3] + 1)) && values[4] == values[5])
            {
                return (12) * values[0] + 12;
            }
            if (values[0] == values[1] && values[1] == values[2] && (values[3] == (values[2] + 1)) && values[3] == values[4] && values[4] == values[5])
            {
                // Two consecutive triples score twice the sum of both triple values: for
                // 3,3,3,4,4,4 that is (11 + 14) * 2 = 50.
                return new[] { 3 * values[0] + 2, 3 * values[3] + 2 }.Sum() * 2;
            }
            int[] valueCounts = new int[7];
            valueCounts[0] = -10000;
            for (int i = 0; i < values.Length; i++)
            {
                valueCounts[values[i]]++;
            }
            int sum = 0;
            // Slot 0 is never read here. Example 1,1,3,5,5,5: the pair of ones adds 3, the single
            // three adds 3, the triple fives add 17, for 23 in total.
            for (int i = 1; i < 7; i++)
            {
                switch (valueCounts[i])
                {
                    // Larger groups multiply the triple value 3i+2: six of a kind by 6, five by 4,
                    // four by 2; six fours score 14 * 6 = 84.
                    case 6:
                        sum += (3 * i + 2) * 6;
                        break;
                    case 5:
                        sum += (3 * i + 2) * 4;
                        break;
                    case 4:
                        sum += (3 * i + 2) * 2;
                        break;
                    case 3:
                        sum += 3 * i + 2;
                        break;
                    case 2:
                        sum += 2 * i + 1;
                        break;
                    case 1:
                        sum += i;
                        break;
                    default:
                        break;
                }
            }
            return sum;
        }


        /// <summary>
        /// Allows one redraw per pair, two per face shown three or four times and three for five or
        /// more, capped at 3; for example 2,2,5,5,5,6 gives 1 + 2 = 3 and a straight gives 0.
        /// </summary>
        public static int MaxDicesToRedraw(DiceRoll[] dices)
        {
            int[] values = new int[]{
                (int) dices[0].Value+1, (int) dices[1].Value+1, (int) dices[2].Value+1, (int) dices[3].Value+1,
                (int) dices[4].Value+1, (int) dices[5].Value+1,};
            Array.Sort(values);
            int val = 0;
            int[] valueCounts = new int[7];
            for (int i = 0; i < values.Length; i++)
            {
                valueCounts[values[i]]++;
            }
            for (int i = 1; i < 7; i++)
            {
                if (valueCounts[i] > 4)
                    val += 3;
                else if (valueCounts[i] > 2)
                    val += 2;
                else if (valueCounts[i] == 2)
                    val += 1;
            }

            return Math.Min(val, 3);
        }

        #region Applying modifires
        /// <summary>
        /// Item types without a case, such as skins, blanks and the shop-only modifier items, leave
        /// the statistics unchanged.
        /// </summary>
        public static void ApplyCharacterStatisticsModifireFromItem(ref CharacterData stats, EquipmentItem equipmentItem)
        {
            switch (equipmentItem.Type)
            {
                case ItemType.stats_increase_damage:
                    ApplyIncreaseDamageModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_critical_damage_chance:
                    ApplyIncreaseCriticalDamageChanceModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_defense_chance:
                    ApplyIncreaseDefensChanceModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_attack_time:
                    ApplyIncreaseAttackTimeModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_life:
                    ApplyIncreaseLifeModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_incomes:
                    ApplyIncreaseIncomesModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.add_potion:
                    ApplyPotionStatsModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.add_shield:
                    ApplyShieldStatsModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.add_special_attack:
                    ApplySpecialAttackStatsModifire(ref stats, equipmentItem.Level);
                    break;
                case ItemType.stats_increase_initiative:
                    ApplyIncreaseInitiativeModifire(ref stats, equipmentItem.Level);
                    break;
            }
        }
        private static void ApplyIncreaseInitiativeModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.Initiative += Singleton<GameManager>.Instance.GetIncreaseInitiativeModifireValue(itemLevel);
        }
        private static void ApplySpecialAttackStatsModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            // Potion, shield and special-attack values are assigned rather than added, so only the
            // item's level decides them.
            playerStats.SpecialAttackDamage = Singleton<GameManager>.Instance.GetSpecialAttackDamage(itemLevel);
            playerStats.SpecialAttackDelay = Singleton<GameManager>.Instance.GetSpecialAttackDelay(itemLevel);
        }
        private static void ApplyShieldStatsModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.ShieldDuration = Singleton<GameManager>.Instance.GetShieldDuration(itemLevel);
        }
        private static void ApplyPotionStatsModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.PotionHealingAmount = Singleton<GameManager>.Instance.GetPotionHealingAmount(itemLevel);
            playerStats.PotionHealingSpeed = Singleton<GameManager>.Instance.GetPotionHealingSpeed(itemLevel);
            playerStats.PotionDelay = Singleton<GameManager>.Instance.GetPotionDelay(itemLevel);
        }
        private static void ApplyIncreaseIncomesModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.IncomeChance += Singleton<GameManager>.Instance.GetIncomeStatsModifireValue(itemLevel);
        }
        private static void ApplyIncreaseLifeModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            // Scales current life by the level factor and truncates toward zero: Life 100 with a
            // factor of 0.155 gains 15, giving 115.
            playerStats.Life += (long)(playerStats.Life * Singleton<GameManager>.Instance.GetLifeStatsModifireValue(itemLevel));
        }
        private static void ApplyIncreaseAttackTimeModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.AttackTime += Singleton<GameManager>.Instance.GetAttackTimeStatsModifireValue(itemLevel);
        }
        private static void ApplyIncreaseDefensChanceModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.DefenseChance += Singleton<GameManager>.Instance.GetDefenseChanceStatsModifireValue(itemLevel);
        }
        private static void ApplyIncreaseCriticalDamageChanceModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            playerStats.CriticalDamageChance += Singleton<GameManager>.Instance.GetCriticalDamageChanceStatsModifireValue(itemLevel);
        }
        private static void ApplyIncreaseDamageModifire(ref CharacterData playerStats, ItemLevel itemLevel)
        {
            // Damage grows in proportion to its current value, so two such items compound, each
            // applying its factor to the already raised value.
            playerStats.Damage += playerStats.Damage * Singleton<GameManager>.Instance.GetDamageStatsModifireValue(itemLevel);
        }
        #endregion

        #region Merging

        /// <summary>
        /// Two skins never merge; a skin merges with any non-blank item regardless of level; a
        /// blank pairs with a non-skin item only at equal level below Master; every other pair,
        /// including skin with blank and blank with blank, needs equal levels below Master.
        /// </summary>
        public static bool CanMergeDices(EquipmentItem first, EquipmentItem second)
        {
            if (first.Type == ItemType.skin && second.Type == ItemType.skin)
            {
                return false;
            }
            if (first.Type == ItemType.blank && second.Type != ItemType.blank && second.Type != ItemType.skin)
            {
                return first.Level == second.Level && !(first.Level == ItemLevel.Master);
            }
            if (second.Type == ItemType.blank && first.Type != ItemType.blank && first.Type != ItemType.skin)
            {
                return first.Level == second.Level && !(first.Level == ItemLevel.Master);
            }

            if ((first.Type == ItemType.skin || second.Type == ItemType.skin) && first.Type != ItemType.blank && second.Type != ItemType.blank)
            {
                return true;
            }

            return first.Level == second.Level && !(first.Level == ItemLevel.Master);
        }
        #endregion
    }
}
