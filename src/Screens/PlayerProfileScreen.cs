/*
 * Player profile screen showing the bag, equipped items and stat labels, kept out of navigation
 * history. Start adjusts the shared navigation bar. Each entry registers an EquipmentItemsChanged
 * listener that rewrites the stat labels, fills both item views and refreshes the stats once.
 * Leaving broadcasts EquipmentItemsReorganized and saves, and the listener is removed when the
 * object is destroyed.
 */
using UnityEngine;
using RallaLia.DiceBreaker.Visual;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Screens
{
    public class PlayerProfileScreen : GameScreen
    {
        public EquipmentBag Bag;
        public EquipmentEquiped Equiped;

        public Text LevelLable;
        public Text ExperienceLable;
        public Text LifeLable;
        public Text DamageLable;
        public Text CriticalDamageChanceLable;
        public Text DefenseChanceLable;
        public Text AttackTimeLable;

        private NavigationBar _navigationBar;
        /// <summary>
        /// Id returned by AddListner, kept so OnDestroy can remove the same listener.
        /// </summary>
        private uint _listnerId;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public void Start()
        {
            // Only the first NavigationBar found is configured; if there is none in the scene, the
            // bar setup is skipped.
            _navigationBar = FindObjectOfType<NavigationBar>();
            if (_navigationBar)
            {
                _navigationBar.ShowBoxesButton.gameObject.SetActive(true);
                _navigationBar.ShowFusionButton.gameObject.SetActive(true);
                // Hides the profile button and its notification badge, since this screen is
                // already showing the profile.
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(false);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(false);
                _navigationBar.ShowShopButton.gameObject.SetActive(false);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
                _navigationBar.ShowPlayerProfileButtonNotification.SetActive(false);
            }
        }

        public void OnDestroy()
        {
            UnregisterListners();
        }

        private void UnregisterListners()
        {
            SimpleMessageSystem.SMS.RemoveListner(_listnerId);
        }

        private void RegisterListners()
        {
            _listnerId = SimpleMessageSystem.SMS.AddListner((_)=>RefreshPlayerStats(), SimpleMessageSystem.MessageType.EquipmentItemsChanged, false);
        }

        /// <summary>
        /// Each label text comes as a ready string from GameManager; no formatting happens here.
        /// </summary>
        private void RefreshPlayerStats()
        {
            LevelLable.text = Singleton<GameManager>.Instance.GetPlayerLevelString();
            ExperienceLable.text = Singleton<GameManager>.Instance.GetPlayerExperienceString();
            LifeLable.text = Singleton<GameManager>.Instance.GetPlayerLifeString();
            DamageLable.text = Singleton<GameManager>.Instance.GetPlayerDamageString();
            CriticalDamageChanceLable.text = Singleton<GameManager>.Instance.GetPlayerCriticalDamageChanceString();
            DefenseChanceLable.text = Singleton<GameManager>.Instance.GetPlayerDefenseChanceString();
            AttackTimeLable.text = Singleton<GameManager>.Instance.GetPlayerAttackTimeString();
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            RegisterListners();
            // Both item views are rebuilt on each entry, so item changes made elsewhere show up
            // here.
            Bag.InitializeItems();
            Equiped.InitializeItems();
            RefreshPlayerStats();
        }

        public override object OnNavigateFrom()
        {
            // Broadcasts the reorganization first, then saves, then returns the base null.
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.EquipmentItemsReorganized);
            Singleton<GameManager>.Instance.SaveGame();
            return base.OnNavigateFrom();
        }

        public void TEST_OnNavigateTo()
        {
            // Enters the screen with a null context without going through the screens manager.
            OnNavigateTo(null);
        }
    }
}
