/*
 * Lets the player pick two dice from the bag and fuse them into one. Each refresh rebuilds one
 * button per filled bag slot and clears the picks. Picks are bag slot indexes, at most two, with
 * the oldest dropped when a third is chosen. Fusing checks DiceBreakerRules, writes the merged
 * item into the first pick's slot, empties the second slot, saves and rebuilds the list. Awake
 * also sets which NavigationBar buttons are visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
    public class DiceFusionScreen : GameScreen
    {
        private NavigationBar _navigationBar;
        private List<GameObject> _diceElements = new List<GameObject>();
        // Bag slots of the picked dice, at most two.
        private List<int> _picked = new List<int>();

        public GameObject DiceElementPrefab;
        public Transform DicesContent;
        public Text FirstDiceLabel;
        public Text SecondDiceLabel;
        public Button FuseButton;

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
            // Unity's object truth test: when no bar is found the button setup is skipped instead
            // of throwing.
            if (_navigationBar)
            {
                _navigationBar.ShowBoxesButton.gameObject.SetActive(true);
                _navigationBar.ShowFusionButton.gameObject.SetActive(false);
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(true);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(false);
                _navigationBar.ShowShopButton.gameObject.SetActive(false);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
            }

            FuseButton.onClick.AddListener(OnFuse);
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            ShowDices();
        }

        private void ShowDices()
        {
            ScreenElements.Clear(_diceElements);
            // Picks are cleared on every rebuild because the slots they point at may have been
            // emptied or filled.
            _picked.Clear();

            EquipmentItem[] bag = Singleton<GameManager>.Instance.GetPlayer().Bag;
            for (int i = 0; i < bag.Length; i++)
            {
                if (bag[i] == null)
                {
                    continue;
                }

                // A copy per iteration so each listener keeps its own slot; capturing i would give
                // every button the loop's final value, bag.Length.
                int slot = i;
                // Buttons are named by 1-based slot number, so slot 0 gives Dice1, and empty slots
                // leave gaps in the numbering.
                Button button = ScreenElements.Create(DiceElementPrefab, DicesContent, string.Format("Dice{0}", i + 1), GetDiceString(bag[i]));
                button.onClick.AddListener(() => OnDicePicked(slot));
                _diceElements.Add(button.gameObject);
            }

            RefreshPickedLabels();
        }

        private void OnDicePicked(int slot)
        {
            SoundManager.PlayListItemSelectedSound();

            // Tapping a picked die unpicks it. For example, picks [3, 5] and a tap on 8 give [5,
            // 8], and a tap on 3 from [3, 5] gives [5].
            if (_picked.Contains(slot))
            {
                _picked.Remove(slot);
            }
            else
            {
                if (_picked.Count == 2)
                {
                    _picked.RemoveAt(0);
                }
                _picked.Add(slot);
            }

            RefreshPickedLabels();
        }

        private void RefreshPickedLabels()
        {
            EquipmentItem[] bag = Singleton<GameManager>.Instance.GetPlayer().Bag;
            FirstDiceLabel.text = _picked.Count > 0 ? GetDiceString(bag[_picked[0]]) : string.Empty;
            SecondDiceLabel.text = _picked.Count > 1 ? GetDiceString(bag[_picked[1]]) : string.Empty;
        }

        private void OnFuse()
        {
            EquipmentItem[] bag = Singleton<GameManager>.Instance.GetPlayer().Bag;

            // Fewer than two picks, or a pair the rules reject, plays the refusal sound and
            // changes nothing.
            if (_picked.Count < 2 || !DiceBreakerRules.CanMergeDices(bag[_picked[0]], bag[_picked[1]]))
            {
                SoundManager.PlayCantFuseButtonClick();
                return;
            }

            // The new die takes the place of the first one.
            bag[_picked[0]] = EquipmentItem.MergeItems(bag[_picked[0]], bag[_picked[1]]);
            // The second slot is emptied only after MergeItems has read both items.
            bag[_picked[1]] = null;

            SoundManager.PlayFuseButtonClick();
            // The bag is saved right after it changes, before the list is rebuilt from it.
            Singleton<GameManager>.Instance.SaveGame();
            ShowDices();
        }

        private static string GetDiceString(EquipmentItem item)
        {
            // Level text first, then description; for example, a Lv2 item shows II followed by its
            // description.
            return string.Format("{0} {1}", item.GetItemLevelString(), item.GetItemDescriptionString());
        }
    }
}
