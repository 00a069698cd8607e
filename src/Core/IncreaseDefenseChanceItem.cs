/*
 * Shop item that charges the buyer and adds an IncreaseDefenseChanceModifire to the buyer, using
 * the level held for add_increase_defense. CanBuy rejects the purchase when that level is None,
 * when the buyer holds a HarmonizerModifire or this modifier already, or when diamonds are below
 * the price.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class IncreaseDefenseChanceItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.add_increase_defense);
			// The modifier carries the buyer's IsPlayer flag to mark who created it.
			self.AddModifireAndApply (new IncreaseDefenseChanceModifire (GetLevel (self), self.IsPlayer));
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_increase_defense) != ItemLevel.None &&
			 !self.HasModifireOfType<HarmonizerModifire> () &&
			 !self.HasModifireOfType<IncreaseDefenseChanceModifire > () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_increase_defense) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetIncreaseDefenseChanceShopItemData ();
		}
		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_increase_defense);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price is 1 for the first purchase and grows by one for each later purchase.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_increase_defense);
		}
		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_defens_up";
			}
		}

		#endregion
	}
}
