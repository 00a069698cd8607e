/*
 * Shop item that charges the buyer and adds an IncreaseDamageModifire to the buyer at the buyer's
 * level for add_increase_damage. The purchase is allowed only with a level for the type, without a
 * HarmonizerModifire or an active modifier of this type on the buyer, and with enough diamonds.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class IncreaseDamageItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.add_increase_damage);
			self.AddModifireAndApply (new IncreaseDamageModifire (GetLevel (self), self.IsPlayer));
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// A second modifier of this type cannot be stacked while one is still held.
			return self.GetLevelOfItemType (ItemType.add_increase_damage) != ItemLevel.None &&
			 !self.HasModifireOfType<HarmonizerModifire> () &&
			 !self.HasModifireOfType<IncreaseDamageModifire > () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_increase_damage) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetIncreaseDamageShopItemData ();
		}

		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_increase_damage);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price is one plus the count of earlier purchases, so two earlier purchases give 3.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_increase_damage);
		}
		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_attack_up";
			}
		}

		#endregion
	}
}
