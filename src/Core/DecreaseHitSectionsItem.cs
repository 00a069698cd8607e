/*
 * Shop item that charges the buyer and places a DecreaseHitSectionsModifire on the opponent, not
 * on the buyer. CanBuy allows the purchase only when the buyer has a level for this item type, the
 * opponent carries neither a HarmonizerModifire nor an existing modifier of this kind, and the
 * buyer has enough diamonds. GetPrice rises with each earlier purchase.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
	public class DecreaseHitSectionsItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.add_decrease_hit_sections);
			// The modifier takes the buyer's level and the buyer's IsPlayer flag, which
			// HarmonizerItem later checks through HasModifireCreatedBy.
			other.AddModifireAndApply (new DecreaseHitSectionsModifire (GetLevel (self), self.IsPlayer));
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_decrease_hit_sections) != ItemLevel.None &&
			 !other.HasModifireOfType<HarmonizerModifire> () &&
			 !other.HasModifireOfType<DecreaseHitSectionsModifire> () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_decrease_hit_sections) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetDecreaseHitSectionsShopItemData ();
		}
		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_decrease_hit_sections);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			// Price is one plus the number of earlier purchases of this type, so after two
			// purchases it is 3.
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_decrease_hit_sections);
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
