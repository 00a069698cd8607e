/*
 * Handles selection among its CaruselItem children. Awake links each child to this carousel and
 * preselects the first, or nothing when there are none. Selecting a different item raises
 * OnItemDeselected while SelectedItem still holds the old item. It then switches SelectedItem,
 * plays the selection sound and raises OnItemSelected. Selecting the current item again does
 * nothing.
 */
using System;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class ItemsCarusel : MonoBehaviour
    {
        public event Action OnItemSelected;
        public event Action OnItemDeselected;

        public CaruselItem SelectedItem { get; private set; }

        public void Awake()
        {
            CaruselItem[] items = GetComponentsInChildren<CaruselItem>();

            for (int i = 0; i < items.Length; i++)
            {
                items[i].Carusel = this;
            }

            SelectedItem = items.Length > 0 ? items[0] : null;
        }

        public void Select(CaruselItem item)
        {
            if (item == SelectedItem)
                return;

            if (OnItemDeselected != null)
            {
                OnItemDeselected();
            }

            SelectedItem = item;
            SoundManager.PlayListItemSelectedSound();

            if (OnItemSelected != null)
            {
                OnItemSelected();
            }
        }
    }
}
