/*
 * Shop item that adds one shield to the buyer's stock. The purchase needs a level for add_shield,
 * fewer shields held than GetLimit allows, and enough diamonds. OnBuy charges the buyer, raises
 * the count, runs the callback and then sends ShieldsNumberChanged.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class ShieldItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.NumberOfShields++;
			self.OnBuyItem (ItemType.add_shield);
			if (callback != null)
				callback ();
			// The callback runs before this message, so listeners are told only after the caller
			// has resumed.
			SimpleMessageSystem.SMS.SendMessage (SimpleMessageSystem.MessageType.ShieldsNumberChanged);
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// With a limit of 2 and two shields held, the middle term is false and the purchase is
			// refused.
			return self.GetLevelOfItemType (ItemType.add_shield) != ItemLevel.None &&
			 GetLimit (self) > self.NumberOfShields &&
			 !(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_shield) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetShieldShopItemData ();
		}
		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_shield);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price is one plus earlier shield purchases, so spent shields still count toward it.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_shield);
		}
		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_shield";
			}
		}

		#endregion
	}
}
