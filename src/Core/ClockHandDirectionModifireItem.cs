/*
 * Shop item that, when bought, gives the opponent a JudgmentClockHandDirectionModifire at the
 * buyer's own equipped level. It is offered only while that item type is equipped and costs one
 * diamond more for each earlier purchase recorded for the buyer.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class ClockHandDirectionModifireItem : BattleShopItem
    {
        public override void OnBuy(CharacterTurnData self, CharacterTurnData other, System.Action callback)
        {
            DecrementDiamodsNumber(self);
            self.OnBuyItem(ItemType.add_clock_hand_direction_modifire);
            // The modifier is created by the buyer's side but applied to the other side; diamonds
            // are already spent here, and the callback runs even if the add is refused.
            other.AddModifireAndApply(new JudgmentClockHandDirectionModifire(GetLevel(self), self.IsPlayer));
            if (callback != null)
            {
                callback();
            }
        }
        public override bool CanBuy(CharacterTurnData self, CharacterTurnData other)
        {
            // Buying needs the item equipped, no Harmonizer or existing direction modifier on the
            // opponent, and enough diamonds; for example, after two purchases the price is 3.
            return self.GetLevelOfItemType(ItemType.add_clock_hand_direction_modifire) != ItemLevel.None && !other.HasModifireOfType<HarmonizerModifire>()
                && !other.HasModifireOfType<JudgmentClockHandDirectionModifire>() && GetPrice(self) <= self.Diamonds;
        }
        public override bool IsAvailable(CharacterTurnData self, CharacterTurnData other)
        {
            return (self.GetLevelOfItemType(ItemType.add_clock_hand_direction_modifire) != ItemLevel.None);
        }
        public override void Initialize()
        {
            _data = Singleton<GameManager>.Instance.GetJudgmentClockHandDirectionModifireShopItemData();
        }
        public override ItemLevel GetLevel(CharacterTurnData characterTurnData)
        {
            return characterTurnData.GetLevelOfItemType(ItemType.add_clock_hand_direction_modifire);
        }
        public override int GetPrice(CharacterTurnData self)
        {
            return 1 + self.NumberOfBoughtItemsOfType(ItemType.add_clock_hand_direction_modifire);
        }

        public override string ShopItemName
        {
            get { return null; }
        }
    }
}
