/*
 * Shop item that adds a DecreaseDamageModifire to the opponent at the level of the buyer's
 * equipped add_decrease_damage item; it is offered only while that item is equipped, and its price
 * rises by one diamond per earlier purchase.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
    public class DecreaseDamageItem : BattleShopItem
    {
        public override void OnBuy(CharacterTurnData self, CharacterTurnData other, Action callback)
        {
            DecrementDiamodsNumber(self);
            self.OnBuyItem(ItemType.add_decrease_damage);
            // Order matters: diamonds are taken at the current price before the purchase count
            // rises, then the modifier goes to the other side, then the callback runs whether or
            // not the modifier was accepted.
            other.AddModifireAndApply(new DecreaseDamageModifire(GetLevel(self), self.IsPlayer));
            if (callback != null)
            {
                callback();
            }
        }
        public override bool CanBuy(CharacterTurnData self, CharacterTurnData other)
        {
            // The opponent must hold neither a Harmonizer nor a damage-decrease modifier, and the
            // buyer needs at least the price in Diamonds; 3 diamonds cover the third purchase.
            return self.GetLevelOfItemType(ItemType.add_decrease_damage) != ItemLevel.None && !other.HasModifireOfType<HarmonizerModifire>()
                && !other.HasModifireOfType<DecreaseDamageModifire>() && GetPrice(self) <= self.Diamonds;
        }
        public override bool IsAvailable(CharacterTurnData self, CharacterTurnData other)
        {
            return (self.GetLevelOfItemType(ItemType.add_decrease_damage) != ItemLevel.None);
        }
        public override void Initialize()
        {
            _data = Singleton<GameManager>.Instance.GetDecreaseDamageShopItemData();
        }
        public override ItemLevel GetLevel(CharacterTurnData characterTurnData)
        {
            return characterTurnData.GetLevelOfItemType(ItemType.add_decrease_damage);
        }
        public override int GetPrice(CharacterTurnData self)
        {
            return 1 + self.NumberOfBoughtItemsOfType(ItemType.add_decrease_damage);
        }
        public override string ShopItemName
        {
            get { return null; }
        }
    }
}
