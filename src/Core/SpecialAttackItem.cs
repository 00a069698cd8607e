/*
 * Shop item that adds one special attack to the buyer's stock. CanBuy requires a level for
 * add_special_attack, fewer special attacks held than GetLimit, and diamonds at least equal to the
 * price. OnBuy charges the buyer, increments the count, invokes the callback and then sends
 * SpecialAttacksNumberChanged.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class SpecialAttackItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.NumberOfSpecialAttacks++;
			self.OnBuyItem (ItemType.add_special_attack);
			if (callback != null)
				callback ();
			// This message follows the callback, so anything the callback starts happens before
			// the message is sent.
			SimpleMessageSystem.SMS.SendMessage (SimpleMessageSystem.MessageType.SpecialAttacksNumberChanged);
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// The held count must stay below the limit, so reaching the limit blocks further
			// purchases until the count falls.
			return self.GetLevelOfItemType (ItemType.add_special_attack) != ItemLevel.None &&
			 GetLimit (self) > self.NumberOfSpecialAttacks &&
			 !(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_special_attack) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetSpecialAttackShopItemData ();
		}

		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_special_attack);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price is based on earlier purchases, so after two bought the next costs 3 however
			// many are still held.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_special_attack);
		}
		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_special_attack";
			}
		}

		#endregion
	}
}
