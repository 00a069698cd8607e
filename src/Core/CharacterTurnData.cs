/*
 * Keeps one side's mutable state during a battle: life, diamonds, dice, equipment levels, purchase
 * counts and the list of active modifiers. Shop items read levels and purchase counts from it and
 * push modifiers into the opponent's instance, while attack time is derived from the current dice
 * plus any attack-time modifiers. Adding a modifier broadcasts ModifiresListChanged, and a
 * Harmonizer in the list blocks every later addition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class CharacterTurnData
    {
        public bool IsPlayer;
        public EquipmentItem[] Equipment;
        public CharacterData Statistics;
        public CharacterData OriginalStatistics;

        /// <summary>
        /// Slots start null, so RollDices must run before the attack-time methods, which
        /// dereference every slot.
        /// </summary>
        public DiceRoll[] DiceThrowResults = new DiceRoll[DiceBreakerRules.EQUIPMENT_SIZE];
        public List<ModifireBase> Modifires = new List<ModifireBase>(5);

        public BattleAction Action;
        public float Life, LifeToHeal;
        /// <summary>
        /// Current life as a fraction of maximum life; with a zero maximum the float division gives
        /// infinity or NaN instead of throwing.
        /// </summary>
        public float LifeNormalized { get { return this.Life / this.Statistics.Life; } }
        public int Diamonds, BonusCash;
        public float CumulateDamage;
        public bool ShieldIsActive;

        public int NumberOfPotions;
        public int NumberOfShields;
        public int NumberOfSpecialAttacks;
        public Dictionary<ItemType, int> BoughtItemsCount = new Dictionary<ItemType, int>();

        /// <summary>
        /// Applies the modifier to this instance only when it was actually added and implements
        /// ITurnDataModifire, passing the side that created it.
        /// </summary>
        public bool AddModifireAndApply(ModifireBase modifire)
        {
            if (AddModifire(modifire))
            {
                if (modifire is ITurnDataModifire)
                {
                    (modifire as ITurnDataModifire).ApplyOnCharacterTurnData(this, modifire.IsPlayer);
                }

                return true;
            }
            return false;
        }

        public void OnBuyItem(ItemType type)
        {
            int val = 0;
            BoughtItemsCount.TryGetValue(type, out val);
            // A missing key leaves val at 0, so the first purchase stores 1; shop prices built on
            // this count rise by one per buy.
            BoughtItemsCount[type] = val = ++val;
        }

        public int NumberOfBoughtItemsOfType(ItemType type)
        {
            int val = 0;
            BoughtItemsCount.TryGetValue(type, out val);
            return val;
        }

        public bool AddModifire(ModifireBase modifire)
        {
            // Refused when any Harmonizer or subclass of it is present (matched with is), or when
            // a modifier of the exact same runtime type exists; a Harmonizer can itself be added
            // when none is present, after which nothing more is accepted.
            if (TryGetModifireOfType<HarmonizerModifire>() == null && !HasModifireOfType(modifire.GetType()))
            {
                Modifires.Add(modifire);
                SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.ModifiresListChanged);
                return true;
            }
            return false;
        }

        public bool HasModifireOfType(System.Type modifireType)
        {
            for (int i = 0; i < Modifires.Count; i++)
            {
                if (Modifires[i].GetType() == modifireType)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasModifireOfType<T>() where T : ModifireBase
        {
            return HasModifireOfType(typeof(T));
        }

        public void RollDices()
        {
            for (int i = 0; i < DiceThrowResults.Length; i++)
            {
                DiceThrowResults[i] = new DiceRoll();
            }
        }

        public ItemLevel GetLevelOfItemType(ItemType type)
        {
            for (int i = 0; i < Equipment.Length; i++)
            {
                // Returns the first matching slot's level, or None when the type is not equipped;
                // shop items treat None as not offered.
                if (Equipment[i] != null && Equipment[i].Type == type)
                {
                    return Equipment[i].Level;
                }
            }
            return ItemLevel.None;
        }

        public T TryGetModifireOfType<T>() where T : ModifireBase
        {
            for (int i = 0; i < Modifires.Count; i++)
            {
                if (Modifires[i] is T)
                {
                    return (Modifires[i] as T);
                }
            }
            return null;
        }

        public void TryAddBonusCash()
        {
            // Random.value lies in [0,1] inclusive, so a chance of 1 always pays and a chance of 0
            // still pays on an exact zero roll.
            if (Random.value <= Statistics.IncomeChance)
            {
                SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerGetCoin();
                BonusCash++;
                SingleSceneSingleton<BattleFxManager>.Instance.EmitCoin();
            }
        }
        public float GetTotalAttackTime()
        {
            if (DiceThrowResults == null)
            {
                return 0f;
            }
            // Example: AttackTime 5 and a dice score of 12 give 5 + 1.2 = 6.2 before modifiers,
            // which then adjust the value by ref in list order.
            float attackTime = Statistics.AttackTime + DiceBreakerRules.CountAttackTime(DiceThrowResults);
            for (int i = 0; i < Modifires.Count; i++)
            {
                if (Modifires[i] is IAttackTimeModifire)
                {
                    (Modifires[i] as IAttackTimeModifire).ApplyAttackTimeModifire(ref attackTime);
                }
            }

            return attackTime;
        }

        public int GetPredictedAttackTime()
        {
            DiceValue[] values = new DiceValue[DiceBreakerRules.EQUIPMENT_SIZE];
            for (int i = 0; i < DiceThrowResults.Length; i++)
            {
                values[i] = (DiceThrowResults[i].TestStatus == DiceRoll.Status.Negative)
                                 ? DiceThrowResults[i].Value : DiceThrowResults[i].DesiredValue;
            }
            // Works in tenths, with the dice score unscaled and the base time times 10, so the
            // example above gives 62; modifiers see this scaled value, and RoundToInt sends exact
            // halves to the even integer.
            float attackTime = DiceBreakerRules.CountResults(values) + Statistics.AttackTime * 10f;
            for (int i = 0; i < Modifires.Count; i++)
            {
                if (Modifires[i] is IAttackTimeModifire)
                {
                    (Modifires[i] as IAttackTimeModifire).ApplyAttackTimeModifire(ref attackTime);
                }
            }

            return Mathf.RoundToInt(attackTime);
        }

        public bool HasModifireCreatedBy(bool player)
        {
            for (int i = 0; i < Modifires.Count; i++)
            {
                if (Modifires[i].IsPlayer == player)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
