/*
 * Shop limits for each item kind, one ShopItemData array per kind, indexed by item level the same
 * way as ModifiresData.
 */
namespace RallaLia.DiceBreaker.Core
{
    // Per item level: index (byte)ItemLevel.
    public class ShopItemsData
    {
        /// <summary>
        /// Valid indexes run from Lv1 (0) to Master (5); None and OUT_OF_STOCK are -1 and name no
        /// entry.
        /// </summary>
        public ShopItemData[] INCREASE_ATTACK_TIME;
        public ShopItemData[] INCREASE_DAMAGE;
        public ShopItemData[] INCREASE_BONUS_HIT_SECTIONS;
        public ShopItemData[] INCREASE_CRITICAL_DAMAGE_CHANCE;
        public ShopItemData[] INCREASE_DEFNSE_CHANCE;
        public ShopItemData[] HARMONIZER;
        public ShopItemData[] POTION;
        public ShopItemData[] SHIELD;
        public ShopItemData[] SPECIAL_ATTACK;
        public ShopItemData[] JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE;
        public ShopItemData[] JUDGMENT_CLOCK_HAND_DIRECTION_MODIFIRE;
        public ShopItemData[] JUDGMENT_CLOCK_HAND_MOTION_MODIFIRE;
        public ShopItemData[] DECREASE_DAMAGE;
        public ShopItemData[] DECREASE_DEFENSE_CHANCE;
        public ShopItemData[] DECREASE_HIT_SECTIONS;
        public ShopItemData[] POISON;
    }
}
