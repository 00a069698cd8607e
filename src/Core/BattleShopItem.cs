/*
 * Base for items bought mid-battle: subclasses decide level, price and availability from the
 * buyer's turn data and apply their effect in OnBuy, charging through the shared diamond step.
 */
namespace RallaLia.DiceBreaker.Core
{
    public abstract class BattleShopItem
    {
        protected ShopItemData[] _data;
        public abstract int GetPrice(CharacterTurnData self);
        public virtual int GetLimit(CharacterTurnData self)
        {
            // The item level cast to int indexes _data, so Initialize must have filled the array
            // with one entry per level value.
            return _data[(int)GetLevel(self)].Limit;
        }

        public abstract void OnBuy(CharacterTurnData self, CharacterTurnData other, System.Action callback);
        public abstract bool CanBuy(CharacterTurnData self, CharacterTurnData other);

        public abstract bool IsAvailable(CharacterTurnData self, CharacterTurnData other);

        public abstract void Initialize();
        public abstract ItemLevel GetLevel(CharacterTurnData self);

        public abstract string ShopItemName { get; }

        protected void DecrementDiamodsNumber(CharacterTurnData self)
        {
            // The price is read at call time, and subclasses call this before recording the
            // purchase, so the buyer pays the pre-purchase price; affordability is checked only in
            // CanBuy.
            self.Diamonds -= GetPrice(self);
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.DiamondsNumberChanged);
        }
    }
}
