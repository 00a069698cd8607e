/*
 * Shop item that charges the buyer and applies an IncreaseCriticalDamageChanceModifire to the
 * buyer, built from the buyer's level and IsPlayer flag. CanBuy needs a level for the item type,
 * no HarmonizerModifire and no existing modifier of this type on the buyer, and diamonds at least
 * equal to the price.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class IncreaseCriticalDamageChanceItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.add_increase_critical_damage_chance);
			self.AddModifireAndApply (new IncreaseCriticalDamageChanceModifire (GetLevel (self), self.IsPlayer));
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// The Harmonizer check is on the buyer only, because this modifier goes onto the
			// buyer.
			return self.GetLevelOfItemType (ItemType.add_increase_critical_damage_chance) != ItemLevel.None &&
			 !self.HasModifireOfType<HarmonizerModifire> () &&
			 !self.HasModifireOfType<IncreaseCriticalDamageChanceModifire > () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_increase_critical_damage_chance) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetIncreaseCriticalDamageChanceShopItemData ();
		}

		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_increase_critical_damage_chance);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Each earlier purchase adds one, so the first purchase costs 1 and the second costs
			// 2.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_increase_critical_damage_chance);
		}

		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_critical_chance_up";
			}
		}

		#endregion
	}
}
