/*
 * Shop item that charges the buyer and places a PoisonModifire on the opponent, at the buyer's
 * level for enable_poisoning and tagged with the buyer's IsPlayer flag. CanBuy checks the
 * opponent, not the buyer, for a HarmonizerModifire or an existing poison, then checks the level
 * and the diamonds against the price.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class PoisonItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.enable_poisoning);
			other.AddModifireAndApply (new PoisonModifire(GetLevel(self), self.IsPlayer));
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// A poisoned opponent cannot be poisoned again until the existing modifier is gone,
			// and a harmonized opponent cannot be poisoned at all.
			return self.GetLevelOfItemType (ItemType.enable_poisoning) != ItemLevel.None &&
			 !other.HasModifireOfType<HarmonizerModifire> () &&
			 !other.HasModifireOfType<PoisonModifire> () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.enable_poisoning) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetPoisonShopItemData ();
		}

		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.enable_poisoning);
		}
		public override int GetPrice (CharacterTurnData self)
		{
			// Price is one plus earlier poison purchases, so the third purchase costs 3.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.enable_poisoning);
		}

		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return null;
			}
		}

		#endregion
	}
}
