/*
 * Shop panel over the item carousel. Selecting an item makes the shopkeeper say its description
 * and fills in the name and price labels, and deselecting an item clears them. Back sets IsDone
 * for an outside caller to poll. Buy checks CanBuy, then hands over to OnBuy with a callback that
 * plays a sound, has the shopkeeper react, updates the carousel and refreshes the labels.
 * Initialize must run before Show, because RefreshLabels reads _itemsCarusel.
 */
using RallaLia.DiceBreaker.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class ShopElement : VisualElement
    {
        /// <summary>
        /// Cleared by Show and set by the Back button. It is not serialized.
        /// </summary>
        [NonSerialized]
        public bool IsDone;

        public float LabelFadeSpeed = 10.0f;

        public override bool StartAsDeactivated { get { return true; } }

        public Button BackButton;
        public Button BuyBatton;

        public Text ProductName;
        public Text ProductPrice;

        private ShopKeeperController _shopKeeper;
        private ShopItemsCarusel _itemsCarusel;

        public override void Initialize()
        {
            // The as casts give null if the BattleManager holds other types, and the subscriptions
            // below would then fail.
            _shopKeeper = SingleSceneSingleton<BattleManager>.Instance.ShopKeeper as ShopKeeperController;
            _itemsCarusel = SingleSceneSingleton<BattleManager>.Instance.ShopItems as ShopItemsCarusel;

            // These are event subscriptions, so each call to Initialize adds one more handler.
            _itemsCarusel.OnItemSelected += OnItemSelected;
            _itemsCarusel.OnItemDeselected += HideLabels;
        }

        private void OnItemSelected()
        {
            // The description is looked up under "description_of_" followed by the item name.
            _shopKeeper.Say(LocalizationManager.GetLocalizedString("description_of_" + _itemsCarusel.SelectedItem.ShopItemName));
            RefreshLabels();
        }

        protected override void InitializeOnAwake()
        {
            BackButton.onClick.AddListener(OnBackButtonClick);
            BuyBatton.onClick.AddListener(OnBuyButtonClick);
        }

        public override void Show(Action callback = null)
        {
            IsDone = false;

            RefreshLabels();

            base.Show(callback);
        }

        public void HideLabels()
        {
            ProductName.text = String.Empty;
            ProductPrice.text = String.Empty;
        }

        public void RefreshLabels()
        {
            // With nothing selected, the labels keep their current text.
            if(_itemsCarusel.SelectedItem == null)
            {
                return;
            }

            ProductName.text = LocalizationManager.GetLocalizedString(_itemsCarusel.SelectedItem.ShopItemName);
            // The price is computed from the player's turn data, and the localized currency text
            // is appended directly after the number.
            ProductPrice.text = _itemsCarusel.SelectedItem.GetPrice(SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData) + LocalizationManager.GetLocalizedString("in_battle_currency");
        }

        private void OnBackButtonClick()
        {
            SoundManager.PlayButtonClick();
            IsDone = true;
        }

        private void OnBuyButtonClick()
        {
            if(_itemsCarusel.SelectedItem == null)
            {
                return;
            }

            BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;

            if(_itemsCarusel.SelectedItem.CanBuy(battle.PlayerTurnData, battle.OpponentTurnData))
            {
                // The follow-up runs in OnBuy's callback, and RefreshLabels comes after the
                // carousel update, so the labels show the state after the purchase.
                _itemsCarusel.SelectedItem.OnBuy(battle.PlayerTurnData, battle.OpponentTurnData, () =>
                    {
                        SoundManager.PlayBuyItemSound();
                        // The reaction is looked up under a key built from the shopkeeper's Id, in
                        // the form shopkeeper_<Id>_on_buy.
                        _shopKeeper.SayWithEmphasis(LocalizationManager.GetLocalizedString("shopkeeper_" + _shopKeeper.Id + "_on_buy"));
                        _itemsCarusel.OnBuy();
                        RefreshLabels();
                    });
            }
            else
            {
                SoundManager.PlayCantBuyItemSound();
            }
        }
    }
}
