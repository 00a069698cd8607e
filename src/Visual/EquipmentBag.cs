using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleMessageSystem;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
    public class EquipmentBag : MonoBehaviour
    {
        private Text[] _items;
        private uint _listnerId;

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
            EquipmentItem[] bag = Singleton<GameManager>.Instance.GetPlayer().Bag;

            if (_items == null)
            {
                _items = CreateItems(transform, "BagItem", bag.Length, EquipItem);
            }

            for (int i = 0; i < bag.Length; i++)
            {
                _items[i].gameObject.SetActive(bag[i] != null);
                _items[i].text = GetItemString(bag[i]);
            }
        }

        // Moves the die to the first free equipment slot.
        private void EquipItem(int index)
        {
            Player player = Singleton<GameManager>.Instance.GetPlayer();
            int slot = Array.IndexOf(player.Equipment, null);

            if (player.Bag[index] == null || slot < 0)
                return;

            player.Equipment[slot] = player.Bag[index];
            player.Bag[index] = null;

            SoundManager.PlayEquipmentItemEndDragSound();
            SMS.SendMessage(MessageType.EquipmentItemsChanged);
        }

        // One tappable die a slot: a Button named NAME1, NAME2... with a Text.
        public static Text[] CreateItems(Transform parent, string name, int count, Action<int> onClick)
        {
            Text[] items = new Text[count];

            for (int i = 0; i < count; i++)
            {
                GameObject item = new GameObject(string.Format("{0}{1}", name, i + 1));
                item.transform.SetParent(parent, false);
                items[i] = item.AddComponent<Text>();

                int index = i;
                item.AddComponent<Button>().onClick.AddListener(() => onClick(index));
            }

            return items;
        }

        public static string GetItemString(EquipmentItem item)
        {
            if (item == null)
                return string.Empty;

            return string.Format("{0} {1}", LocalizationManager.GetLocalizedString(item.Type.ToString()), item.GetItemLevelString());
        }
    }
}
