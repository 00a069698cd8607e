/*
 * Shop item that adds one potion to the buyer's stock instead of applying a modifier. CanBuy caps
 * the stock with GetLimit and also requires a level for add_potion and diamonds at least equal to
 * the price. After the purchase, the callback runs and a PotionsNumberChanged message is sent.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class PotionItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.NumberOfPotions++;
			self.OnBuyItem (ItemType.add_potion);
			if (callback != null)
				callback ();
			// The message goes out after the callback, so the callback sees the new count before
			// any message handler runs.
			SimpleMessageSystem.SMS.SendMessage (SimpleMessageSystem.MessageType.PotionsNumberChanged);
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// The limit must exceed the number held, so with a limit of 3, a fourth potion is
			// refused while three are held.
			return self.GetLevelOfItemType (ItemType.add_potion) != ItemLevel.None &&
			 GetLimit (self) > self.NumberOfPotions &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_potion) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetPotionShopItemData ();
		}

		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_potion);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price counts earlier purchases, not potions held, so using potions does not lower
			// it.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_potion);
		}

		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_potion";
			}
		}

		#endregion
	}
}
