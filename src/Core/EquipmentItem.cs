/*
 * Models a die-shaped equipment item as a skin, a type and a level. Static factories create
 * random, blank, skin or typed dice, and random types and skins come from fixed registries.
 * Descriptions are resolved per type through a provider table. MergeItems combines two items into
 * a new one: blanks and skins upgrade or reskin typed items, equal-level pairs level up or turn
 * into a random third type, and any other pair throws.
 */
using RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders;
using System;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Core
{
    public class EquipmentItem
    {

        #region PRIVATE_STATIC_FIELD

        /// <summary>
        /// Index 0 is the default skin, and GetRandomDiceSkin draws only from index 1 upward, so
        /// random skins never return "default".
        /// </summary>
        private static List<string> RegistredSkins = new List<string>{
            "default",
            "_diamonds",
			"_eyes",
			"_horny",
			"_horny2",
			"_metal",
			"_wood",
			"_dupa",
            "_boxes"
		};

        /// <summary>
        /// Pool for GetRandomDiceType and for the random type in MergeItems. Types that have
        /// providers below but are missing here, such as blank, skin, add_harmonizer, the
        /// clock-hand modifiers, the decrease ones and enable_poisoning, are never produced at
        /// random.
        /// </summary>
        private static List<ItemType> RegistredTypes = new List<ItemType>{
            ItemType.add_potion,
            ItemType.add_shield,
            ItemType.add_special_attack,
            ItemType.add_increase_damage,
            ItemType.add_increase_defense,
            ItemType.add_increase_critical_damage_chance,
            ItemType.add_increase_attack_time,
            ItemType.add_increase_bonus_chance,
            ItemType.stats_increase_damage,
            ItemType.stats_increase_critical_damage_chance,
            ItemType.stats_increase_defense_chance,
            ItemType.stats_increase_attack_time,
            ItemType.stats_increase_life,
            ItemType.stats_increase_incomes,
            ItemType.stats_increase_initiative
		};

        /// <summary>
        /// One provider instance per type, shared by all items; any type without an entry makes
        /// GetItemDescriptionString return "ERROR".
        /// </summary>
        private static Dictionary<ItemType, IItemDescriptionProvider> DescriptionsProviders =
            new Dictionary<ItemType, IItemDescriptionProvider>
            {
                {ItemType.blank, new DescriptionProvider_blank()},
                {ItemType.skin, new DescriptionProvider_skin()},
                {ItemType.add_potion, new DescriptionProvider_add_potion()},
                {ItemType.add_shield, new DescriptionProvider_add_shield()},
                {ItemType.add_special_attack, new DescriptionProvider_add_special_attack()},
                {ItemType.add_harmonizer, new DescriptionProvider_add_harmonizer()},
                {ItemType.add_increase_damage, new DescriptionProvider_add_increase_damage()},
                {ItemType.add_increase_defense, new DescriptionProvider_add_increase_defense()},
                {ItemType.add_increase_critical_damage_chance, new DescriptionProvider_add_increase_critical_damage_chance()},
                {ItemType.add_increase_attack_time, new DescriptionProvider_add_increase_attack_time()},
                {ItemType.add_increase_bonus_chance, new DescriptionProvider_add_increase_bonus_chance()},
                {ItemType.stats_increase_damage, new DescriptionProvider_stats_increase_damage()},
                {ItemType.stats_increase_critical_damage_chance, new DescriptionProvider_stats_increase_critical_damage_chance()},
                {ItemType.stats_increase_defense_chance, new DescriptionProvider_stats_increase_defense_chance()},
                {ItemType.stats_increase_attack_time, new DescriptionProvider_stats_increase_attack_time()},
                {ItemType.stats_increase_life, new DescriptionProvider_stats_increase_life()},
                {ItemType.stats_increase_incomes, new DescriptionProvider_stats_increase_incomes()},
                {ItemType.stats_increase_initiative, new DescriptionProvider_stats_increase_initiative()},
                {ItemType.add_clock_hand_speed_modifire, new DescriptionProvider_add_clock_hand_speed_modifire()},
                {ItemType.add_clock_hand_direction_modifire, new DescriptionProvider_add_clock_hand_direction_modifire()},
                {ItemType.add_clock_hand_random_speed_modifire, new DescriptionProvider_add_clock_hand_random_speed_modifire()},
                {ItemType.add_decrease_hit_sections, new DescriptionProvider_add_decrease_hit_sections()},
                {ItemType.add_decrease_damage, new DescriptionProvider_add_decrease_damage()},
                {ItemType.add_decrease_defense, new DescriptionProvider_add_decrease_defense()},
                {ItemType.enable_poisoning, new DescriptionProvider_enable_poisoning()},
            };

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Skin stays writable after construction, while Type and Level can change only by building
        /// a new item, as MergeItems does.
        /// </summary>
        public string Skin
        {
            get;
            set;
        }

        public ItemType Type
        {
            get;
            private set;
        }

        public ItemLevel Level
        {
            get;
            private set;
        }

        #endregion

        #region CONSTRUCTORS

        public EquipmentItem (string skin, ItemType type, ItemLevel level)
        {
            Skin = skin;
            Type = type;
            Level = level;
        }

        #endregion

        #region METHODS

        public string GetItemDescriptionString()
        {
            IItemDescriptionProvider descriptionProvider;

            if (DescriptionsProviders.TryGetValue(Type, out descriptionProvider))
            {
                return descriptionProvider.GetDescription(Level);
            }
            else
                return "ERROR";
        }

        public string GetItemLevelString()
        {
            return String.Format(LocalizationManager.GetLocalizedString("item_level_format"), ConversionHelper.ItemLevelToString(Level));
        }

        /// <summary>
        /// The enum name doubles as the skin name, so an add_shield item starts with the skin
        /// "add_shield". MergeItems compares against this to tell whether an item still has its
        /// default look.
        /// </summary>
        public static string GetItemTypeDefaultSkinName(ItemType itemType)
        {
            return itemType.ToString();
        }

        public static EquipmentItem CreateRandomDice()
        {
            return CreateDiceOfType(GetRandomDiceType());
        }

        public static EquipmentItem CreateSkinDice()
        {
            // Skin dice get a random non-default skin and ItemLevel.None, which keeps them out of
            // the equal-level merge branch when paired with leveled dice.
            return new EquipmentItem(GetRandomDiceSkin(), ItemType.skin, ItemLevel.None);
        }

        public static EquipmentItem CreateBlankDice()
        {
            return CreateDiceOfType(ItemType.blank);
        }

        public static EquipmentItem CreateDiceOfType(ItemType type)
        {
            // Redirected so a skin die gets a random skin rather than the literal "skin" name;
            // every other type starts at Lv1.
            if (type == ItemType.skin)
                return CreateSkinDice();

            return new EquipmentItem(GetItemTypeDefaultSkinName(type), type, ItemLevel.Lv1);
        }

        public static string GetDefaultDiceSkinName()
        {
            return RegistredSkins[0];
        }

        public static string GetRandomDiceSkin()
        {
            // The integer Range excludes its maximum, so the picked index runs from 1 to Count -
            // 1.
            return RegistredSkins[UnityEngine.Random.Range(1, RegistredSkins.Count)];
        }
        public static ItemType GetRandomDiceType()
        {
            return RegistredTypes[UnityEngine.Random.Range(0, RegistredTypes.Count)];
        }

        /// <summary>
        /// The branches run in order, and the first match wins. For example, a blank Lv1 plus an
        /// add_shield Lv2 gives an add_shield Lv3 with the shield's skin, and a skin die plus a
        /// typed die gives the typed item wearing the skin at its own level. Pairs that match none
        /// of the blank or skin branches and have unequal levels reach the throw.
        /// </summary>
        public static EquipmentItem MergeItems(EquipmentItem first, EquipmentItem second)
        {
            if (first.Type == ItemType.blank && second.Type != ItemType.blank && second.Type != ItemType.skin)
            {
                // Increase stops at Lv6, so merging a blank into a Lv6 item yields another Lv6.
                return new EquipmentItem(second.Skin, second.Type, second.Level.Increase());
            }
            else if (second.Type == ItemType.blank && first.Type != ItemType.blank && first.Type != ItemType.skin)
            {
                return new EquipmentItem(first.Skin, first.Type, first.Level.Increase());
            }
            else if (first.Type == ItemType.skin && second.Type != ItemType.blank && second.Type != ItemType.skin)
            {
                return new EquipmentItem(first.Skin, second.Type, second.Level);
            }
            else if (second.Type == ItemType.skin && first.Type != ItemType.blank && first.Type != ItemType.skin)
            {
                return new EquipmentItem(second.Skin, first.Type, first.Level);
            }
            else if (first.Level == second.Level)
            {
                if (first.Type == second.Type)
                {
                    // Keeps whichever skin is custom: when the first item still has its default
                    // skin, the second's skin is used instead.
                    if (first.Skin == GetItemTypeDefaultSkinName(first.Type))
                    {
                        return new EquipmentItem(second.Skin, first.Type, first.Level.Increase());
                    }
                    else
                    {
                        return new EquipmentItem(first.Skin, first.Type, first.Level.Increase());
                    }
                }
                else
                {
                    ItemType newItemType;

                    // Redraws until the type differs from both inputs; with 15 registered types at
                    // most two are excluded, so a valid draw is always possible.
                    do
                    {
                        newItemType = GetRandomDiceType();
                    } while (newItemType == first.Type || newItemType == second.Type);

                    // The new type starts with its default skin and inherits the shared level
                    // rather than increasing it.
                    return new EquipmentItem(GetItemTypeDefaultSkinName(newItemType), newItemType, first.Level);
                }
            }

            throw new Exception("Can't merge dices");
        }

        public static string GetDiceRangerSkinName()
        {
            return "_ranger_dice"; 
        }

        #endregion
    }
}
