/*
 * A bar of buttons that open the boxes, fusion, profile, settings and shop screens, or go back,
 * each with a click sound. It also has a cash readout, which Start fills and every CashChanged
 * message refreshes. The listener is added in Awake and removed by its id in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleMessageSystem;
using RallaLia.DiceBreaker.Screens;

namespace RallaLia.DiceBreaker.Visual
{
    public class NavigationBar : MonoBehaviour
    {
        public Button ShowBoxesButton;
        public Button ShowFusionButton;
        public Button ShowPlayerProfileButton;
        public Button ShowSettingsButton;
        public Button ShowShopButton;
        public Button GoBackButton;
        public GameObject ShowPlayerProfileButtonNotification;
        public Text Cash;

        private uint _listnerId;

        public void Awake()
        {
            ShowBoxesButton.onClick.AddListener(() => NavigateTo(typeof(BoxesScreen)));
            ShowFusionButton.onClick.AddListener(() => NavigateTo(typeof(DiceFusionScreen)));
            ShowPlayerProfileButton.onClick.AddListener(() => NavigateTo(typeof(PlayerProfileScreen)));
            ShowSettingsButton.onClick.AddListener(() => NavigateTo(typeof(SettingsScreen)));
            ShowShopButton.onClick.AddListener(() => NavigateTo(typeof(ShopScreen)));
            GoBackButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                Singleton<ScreensManager>.Instance.NavigateBack();
            });

            // The argument is ignored; any CashChanged message just rereads the player's cash.
            _listnerId = SMS.AddListner(_ => RefreshCash(), MessageType.CashChanged, false);
        }

        public void Start()
        {
            RefreshCash();
        }

        public void OnDestroy()
        {
            SMS.RemoveListner(_listnerId);
        }

        private void NavigateTo(Type screenType)
        {
            SoundManager.PlayButtonClick();
            // No navigation argument is passed, unlike BattleElement, which passes its battle.
            Singleton<ScreensManager>.Instance.NavigateTo(screenType, null);
        }

        private void RefreshCash()
        {
            Cash.text = Singleton<GameManager>.Instance.GetPlayer().Cash.ToString();
        }
    }
}
