/*
 * Shop item whose single HarmonizerModifire is shared by both characters. When the player buys it
 * while either side already carries a modifier the player created, a Yes/No dialog asks for
 * confirmation first. The charge, the modifier and the callback all wait for a yes answer. A
 * non-player buyer skips the dialog and goes straight to Buy.
 */
using System;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Core
{
	public class HarmonizerItem : BattleShopItem
	{
		#region Overrides

		public override void OnBuy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			if (self.IsPlayer) {
				// Both sides are checked because the player's own modifiers can sit on either one,
				// such as a poison placed on the opponent.
				if (self.HasModifireCreatedBy (self.IsPlayer) || other.HasModifireCreatedBy (self.IsPlayer)) {
					
					MessageManager.Instance.ShowDialogBox (
						LocalizationManager.GetLocalizedString ("message_buy_harmonizer_content"),
						LocalizationManager.GetLocalizedString ("message_buy_harmonizer_title"),
						DialogBox.Buttons.YesNo,
						(bool decision) => {
							if (decision) {
								Buy (self, other, callback);
							}
						}
					);
					// Returning here leaves the purchase to the dialog, so a no answer runs
					// neither Buy nor the callback.
					return;
				}
			}
			Buy (self, other, callback);
		}

		private void Buy (CharacterTurnData self, CharacterTurnData other, Action callback)
		{
			DecrementDiamodsNumber (self);
			self.OnBuyItem (ItemType.add_harmonizer);
			// One instance is created and added to both characters, so both hold the same object.
			HarmonizerModifire newModifire = new HarmonizerModifire (GetLevel (self), self.IsPlayer);
			self.AddModifireAndApply (newModifire);
			other.AddModifireAndApply (newModifire);
			if (callback != null)
				callback ();
		}

		public override bool CanBuy (CharacterTurnData self, CharacterTurnData other)
		{
			// The harmonizer cannot be bought while either side already has one.
			return self.GetLevelOfItemType (ItemType.add_harmonizer) != ItemLevel.None &&
			 !self.HasModifireOfType<HarmonizerModifire> () &&
			 !other.HasModifireOfType<HarmonizerModifire> () &&
			!(GetPrice (self) > self.Diamonds);
		}

		public override bool IsAvailable (CharacterTurnData self, CharacterTurnData other)
		{
			return self.GetLevelOfItemType (ItemType.add_harmonizer) != ItemLevel.None;
		}

		public override void Initialize ()
		{
			_data = GameManager.Instance.GetHarmonizerShopItemData ();
		}
		public override ItemLevel GetLevel (CharacterTurnData characterTurnData)
		{
			return characterTurnData.GetLevelOfItemType (ItemType.add_harmonizer);
		}

		public override int GetPrice (CharacterTurnData self)
		{
			return 1 + self.NumberOfBoughtItemsOfType (ItemType.add_harmonizer);
		}

		#endregion

		#region Properties

		public override string ShopItemName {
			get {
				return "item_harmonizer";
			}
		}

		#endregion
	}
}
