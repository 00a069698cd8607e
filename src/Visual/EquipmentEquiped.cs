using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleMessageSystem;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
    public class EquipmentEquiped : MonoBehaviour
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
            EquipmentItem[] equipment = Singleton<GameManager>.Instance.GetPlayer().Equipment;

            if (_items == null)
            {
                _items = EquipmentBag.CreateItems(transform, "EquipedItem", equipment.Length, UnequipItem);
            }

            for (int i = 0; i < equipment.Length; i++)
            {
                _items[i].text = EquipmentBag.GetItemString(equipment[i]);
            }
        }

        // Moves the die to the first free place in the bag.
        private void UnequipItem(int index)
        {
            Player player = Singleton<GameManager>.Instance.GetPlayer();
            int slot = Array.IndexOf(player.Bag, null);

            if (player.Equipment[index] == null || slot < 0)
                return;

            player.Bag[slot] = player.Equipment[index];
            player.Equipment[index] = null;

            SoundManager.PlayEquipmentItemEndDragSound();
            SMS.SendMessage(MessageType.EquipmentItemsChanged);
        }
    }
}
