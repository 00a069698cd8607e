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
            for (int i = 0; i < _boxElements.Count; i++)
            {
                Destroy(_boxElements[i]);
            }
            _boxElements.Clear();

            List<DiceBoxSize> boxes = Singleton<GameManager>.Instance.GetPlayer().Boxes;
            for (int i = 0; i < boxes.Count; i++)
            {
                int index = i;
                GameObject element = (GameObject)Instantiate(BoxElementPrefab);
                element.name = string.Format("Box{0}", i + 1);
                element.transform.SetParent(BoxesContent, false);
                element.GetComponentInChildren<Text>().text = LocalizationManager.GetLocalizedString(boxes[i].ToString().ToLower() + "_box");
                element.GetComponent<Button>().onClick.AddListener(() => OpenBox(index));
                _boxElements.Add(element);
            }
        }

        private void OpenBox(int index)
        {
            GameManager gameManager = Singleton<GameManager>.Instance;
            Player player = gameManager.GetPlayer();
            EquipmentItem[] items = gameManager.GetItemsFromBox(player.Boxes[index]);

            // The bag must have room for all the dice: a box stays closed rather than lose them.
            if (System.Array.FindAll(player.Bag, item => item == null).Length < items.Length)
            {
                SoundManager.PlayCantBuyItemSound();
                return;
            }

            player.Boxes.RemoveAt(index);

            for (int i = 0; i < _dices.Count; i++)
            {
                Destroy(_dices[i]);
            }
            _dices.Clear();

            for (int i = 0; i < items.Length; i++)
            {
                player.PlaceEquipmentItemInBag(items[i]);

                GameObject dice = (GameObject)Instantiate(gameManager.GetItemModel(items[i]));
                dice.name = string.Format("Dice{0}", i + 1);
                dice.transform.SetParent(DicesContent, false);
                _dices.Add(dice);
            }

            SoundManager.PlayOpenBoxSound();
            gameManager.SaveGame();
            ShowBoxes();
        }
    }
}
