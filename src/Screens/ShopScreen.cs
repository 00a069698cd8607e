/*
 * Shop screen where a carousel offers small, large and mega dice boxes and a shopkeeper comments
 * on them. On entry it hooks the buy button and carousel events. One frame later it shows the
 * selected item's labels and the shopkeeper's intro line. The carousel's item names pick both the
 * localized labels and the DiceBoxSize. Buying checks cash, deducts the price, adds a box, saves
 * and broadcasts CashChanged.
 */
using UnityEngine;
using System.Collections;
using RallaLia.DiceBreaker.Visual;
using System.Collections.Generic;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Screens
{
    public class ShopScreen : GameScreen
    {
        private NavigationBar _navigationBar;

        public ShopKeeperController ShopKeeper;
        public Text ItemNameLabel;
        public Text ItemPriceLabel;
        public ItemsCarusel Carusel;
        public Button BuyBoxButton;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return true;
            }
        }

        public void Awake()
        {
            _navigationBar = FindObjectOfType<NavigationBar>();
            if (_navigationBar)
            {
                _navigationBar.ShowBoxesButton.gameObject.SetActive(false);
                _navigationBar.ShowFusionButton.gameObject.SetActive(false);
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(false);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(true);
                _navigationBar.ShowShopButton.gameObject.SetActive(false);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
            }
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            BuyBoxButton.onClick.AddListener(OnBoxBuy);
            Carusel.OnItemSelected += OnItemSelected;
            Carusel.OnItemDeselected += OnItemDeselected;
            StartCoroutine(OnNavigateToCoroutine());
        }

        IEnumerator OnNavigateToCoroutine()
        {
            yield return null;
            OnItemSelected();
            // The key is built from the shopkeeper id, so id 2 gives shopkeeper_2_intro; it is
            // spoken after the item description.
            ShopKeeper.Say(LocalizationManager.GetLocalizedString("shopkeeper_" + ShopKeeper.Id + "_intro"));
        }

        /// <summary>
        /// Called from the carousel's deselect event and from OnItemSelected when the selection is
        /// null.
        /// </summary>
        private void OnItemDeselected()
        {
            ItemPriceLabel.text = string.Empty;
            ItemNameLabel.text = string.Empty;
        }

        void OnBoxBuy()
        {
            // With nothing selected, the button does nothing.
            if (Carusel.SelectedItem == null)
            {
                return;
            }

            // Any item name other than the three box names is ignored.
            switch (Carusel.SelectedItem.ItemName)
            {
                case "small_box":
                    OnBoxBuy(DiceBoxSize.Small);
                    break;
                case "large_box":
                    OnBoxBuy(DiceBoxSize.Large);
                    break;
                case "mega_box":
                    OnBoxBuy(DiceBoxSize.Mega);
                    break;
            }
        }

        void OnItemSelected()
        {
            // A null selection clears both labels instead of describing an item.
            if (Carusel.SelectedItem == null)
            {
                OnItemDeselected();
                return;
            }

            RefreshLabels();

            switch (Carusel.SelectedItem.ItemName)
            {
                case "small_box":
                    ShopKeeper.Say(LocalizationManager.GetLocalizedString("small_box_description"));
                    break;
                case "large_box":
                    ShopKeeper.Say(LocalizationManager.GetLocalizedString("large_box_description"));
                    break;
                case "mega_box":
                    ShopKeeper.Say(LocalizationManager.GetLocalizedString("mega_box_description"));
                    break;
            }
        }

        void RefreshLabels()
        {
            // The item name doubles as the localization key for its display name.
            ItemNameLabel.text = LocalizationManager.GetLocalizedString(Carusel.SelectedItem.ItemName);
            switch (Carusel.SelectedItem.ItemName)
            {
                case "small_box":
                    // BOX_PRICE_FORMAT is a localized format string that takes the price as
                    // argument 0.
                    ItemPriceLabel.text = string.Format(LocalizationManager.GetLocalizedString("BOX_PRICE_FORMAT"), Singleton<GameManager>.Instance.GetBoxPrice(DiceBoxSize.Small));
                    break;
                case "large_box":
                    ItemPriceLabel.text = string.Format(LocalizationManager.GetLocalizedString("BOX_PRICE_FORMAT"), Singleton<GameManager>.Instance.GetBoxPrice(DiceBoxSize.Large));
                    break;
                case "mega_box":
                    ItemPriceLabel.text = string.Format(LocalizationManager.GetLocalizedString("BOX_PRICE_FORMAT"), Singleton<GameManager>.Instance.GetBoxPrice(DiceBoxSize.Mega));
                    break;
            }
        }

        void OnBoxBuy(DiceBoxSize size)
        {
            int itemPrice = Singleton<GameManager>.Instance.GetBoxPrice(size);

            // Cash equal to the price is enough. With 100 cash and a price of 100, the buy goes
            // through and leaves 0; with 90, only the can't-buy sound plays.
            if (Singleton<GameManager>.Instance.GetPlayer().Cash >= itemPrice)
            {
                Carusel.SelectedItem.OnBuy();
                // The price is read once above and the same amount is deducted, so the check and
                // the charge agree.
                Singleton<GameManager>.Instance.GetPlayer().Cash -= itemPrice;
                Singleton<GameManager>.Instance.GetPlayer().AddNewBox(size);
                SoundManager.PlayBuyItemSound();
                // The save happens before the CashChanged broadcast and the shopkeeper's reaction.
                Singleton<GameManager>.Instance.SaveGame();
                SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.CashChanged);
                ShopKeeper.SayWithEmphasis(LocalizationManager.GetLocalizedString("shopkeeper_" + ShopKeeper.Id + "_on_buy"));
                // The labels are rebuilt after the purchase, re-reading the price from
                // GameManager.
                RefreshLabels();
            }
            else
            {
                SoundManager.PlayCantBuyItemSound();
            }
        }
    }
}
