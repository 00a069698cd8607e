/*
 * Lists the player's unopened boxes as buttons and opens one when it is tapped: the box's items go
 * into the bag, are shown as dice models, and the game is saved. ShowBoxes rebuilds every box
 * button from the player's Boxes list each time it runs. Because OpenBox calls it again after
 * removing a box, the index each button captured always matches the box's current position. Awake
 * sets which navigation bar buttons are visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
    public class BoxesScreen : GameScreen
    {
        private NavigationBar _navigationBar;
        private List<GameObject> _boxElements = new List<GameObject>();
        private List<GameObject> _dices = new List<GameObject>();

        public GameObject BoxElementPrefab;
        public Transform BoxesContent;
        public Transform DicesContent;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public void Awake()
        {
            _navigationBar = FindObjectOfType<NavigationBar>();
            if (_navigationBar)
            {
                _navigationBar.ShowBoxesButton.gameObject.SetActive(false);
                _navigationBar.ShowFusionButton.gameObject.SetActive(true);
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(true);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(false);
                _navigationBar.ShowShopButton.gameObject.SetActive(false);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
            }
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            ShowBoxes();
        }

        private void ShowBoxes()
        {
            ScreenElements.Clear(_boxElements);

            List<DiceBoxSize> boxes = Singleton<GameManager>.Instance.GetPlayer().Boxes;
            for (int i = 0; i < boxes.Count; i++)
            {
                // The copy gives each listener its own value. Capturing i would make every button
                // see boxes.Count once the loop ends.
                int index = i;
                Button button = ScreenElements.Create(BoxElementPrefab, BoxesContent, string.Format("Box{0}", i + 1),
                    LocalizationManager.GetLocalizedString(boxes[i].ToString().ToLower() + "_box"));
                button.onClick.AddListener(() => OpenBox(index));
                _boxElements.Add(button.gameObject);
            }
        }

        private void OpenBox(int index)
        {
            GameManager gameManager = Singleton<GameManager>.Instance;
            Player player = gameManager.GetPlayer();
            // The items are read before RemoveAt because the box is found by index. Removing it
            // first would shift the next box into that slot and open that one instead.
            EquipmentItem[] items = gameManager.GetItemsFromBox(player.Boxes[index]);

            player.Boxes.RemoveAt(index);

            // The dice of the box opened before are destroyed, so only this box's contents are
            // shown.
            ScreenElements.Clear(_dices);

            for (int i = 0; i < items.Length; i++)
            {
                player.PlaceEquipmentItemInBag(items[i]);

                GameObject dice = Instantiate(gameManager.GetItemModel(items[i]));
                dice.name = string.Format("Dice{0}", i + 1);
                dice.transform.SetParent(DicesContent, false);
                _dices.Add(dice);
            }

            SoundManager.PlayOpenBoxSound();
            // Saving comes after the bag and the box list have both changed, so the stored game
            // never holds the items and the box together.
            gameManager.SaveGame();
            // The rebuilt buttons get indices one lower past the removed box, matching the
            // shortened list.
            ShowBoxes();
        }
    }
}
