/*
 * Builds one button with a text per slot of the player's bag, or of the equipment when IsBag is
 * false, and keeps the texts in step with those arrays. InitializeItems runs on every
 * EquipmentItemsChanged message, including the one MoveItem sends. Every bag and equipment view
 * therefore refreshes after any move. The listener is added in Awake and removed by its id in
 * OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleMessageSystem;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
    // The dice in the bag, one tappable die a slot: a tapped die moves to the first free equipment slot (EquipmentEquiped: the other way).
    public class EquipmentBag : MonoBehaviour
    {
        private Text[] _items;
        private uint _listnerId;

        protected virtual bool IsBag
        {
            get { return true; }
        }

        public void Awake()
        {
            _listnerId = SMS.AddListner(_ => InitializeItems(), MessageType.EquipmentItemsChanged, false);
        }

        public void OnDestroy()
        {
            SMS.RemoveListner(_listnerId);
        }

        public void InitializeItems()
        {
            Player player = Singleton<GameManager>.Instance.GetPlayer();
            EquipmentItem[] items = IsBag ? player.Bag : player.Equipment;

            // Buttons are created on the first call only, one per slot of the array at that time.
            if (_items == null)
            {
                _items = CreateItems(items.Length);
            }

            for (int i = 0; i < items.Length; i++)
            {
                // In the bag, an empty slot's button is hidden. In the equipment, it stays visible
                // with an empty text.
                _items[i].gameObject.SetActive(!IsBag || items[i] != null);
                _items[i].text = GetItemString(items[i]);
            }
        }

        private void MoveItem(int index)
        {
            Player player = Singleton<GameManager>.Instance.GetPlayer();
            EquipmentItem[] from = IsBag ? player.Bag : player.Equipment;
            EquipmentItem[] to = IsBag ? player.Equipment : player.Bag;
            // This is the first free slot in the other array, or -1 when that array is full; in
            // that case the move is skipped.
            int slot = Array.IndexOf(to, null);

            if (from[index] == null || slot < 0)
                return;

            // Example: Equipment [A, null, B] and a tap on bag slot 3 holding C gives slot 1, so
            // Equipment becomes [A, C, B] and bag slot 3 becomes null.
            to[slot] = from[index];
            from[index] = null;

            SoundManager.PlayEquipmentItemEndDragSound();
            SMS.SendMessage(MessageType.EquipmentItemsChanged);
        }

        // A Button named NAME1, NAME2... with a Text.
        private Text[] CreateItems(int count)
        {
            Text[] items = new Text[count];

            for (int i = 0; i < count; i++)
            {
                // For example "BagItem1" or "EquipedItem1".
                GameObject item = new GameObject(string.Format("{0}{1}", IsBag ? "BagItem" : "EquipedItem", i + 1));
                item.transform.SetParent(transform, false);
                items[i] = item.AddComponent<Text>();

                // Each lambda needs its own copy. With the shared loop variable, every button
                // would see count after the loop.
                int index = i;
                item.AddComponent<Button>().onClick.AddListener(() => MoveItem(index));
            }

            return items;
        }

        private static string GetItemString(EquipmentItem item)
        {
            // An empty slot shows no text.
            if (item == null)
                return string.Empty;

            return string.Format("{0} {1}", LocalizationManager.GetLocalizedString(item.Type.ToString()), item.GetItemLevelString());
        }
    }
}
