/*
 * A drag-scrolled row of battle shop items. Show rebuilds the slots from the fixed item list and
 * keeps only items available for the current BattleManager's player and opponent turn data. It
 * then selects the first slot. Each slot's Position is its offset from the selected slot in item
 * widths, shifted by the drag so far. A drag clears the selection, and its end snaps to the
 * nearest slot. Listeners learn of changes through the two events and read SelectedItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RallaLia.DiceBreaker.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RallaLia.DiceBreaker.Visual
{
    public class ShopItemsCarusel : VisualElement, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        // drag distance (in pixels) that moves the carousel by one item
        public const float ITEM_WIDTH = 200f;
        public const float BUY_EFFECT_DURATION = .5f;

        public GameObject SlotPrefab;

        public event Action OnItemSelected;
        public event Action OnItemDeselected;

        public BattleShopItem SelectedItem { get; private set; }

        // The items that have a ShopItemName to show; the others have none.
        private BattleShopItem[] _items =
        {
            new PotionItem(),
            new ShieldItem(),
            new SpecialAttackItem(),
            new IncreaseDamageItem(),
            new IncreaseDefenseChanceItem(),
            new IncreaseCriticalDamageChanceItem(),
            new IncreaseAttackTimeItem(),
            new IncreaseBonusChanceItem(),
            new HarmonizerItem()
        };

        private List<BattleShopItemSlot> _slots = new List<BattleShopItemSlot>();

        /// <summary>
        /// Indexes _slots, which holds only available items, not _items.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// Horizontal pointer movement in pixels, summed since the last Select.
        /// </summary>
        private float _drag;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Each item is initialized here rather than in Show, so once per Initialize call.
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].Initialize();
            }
        }

        public override void Show(Action callback = null)
        {
            CreateSlots();
            Select(0);

            base.Show(callback);
        }

        private void CreateSlots()
        {
            BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;

            // Old slots are destroyed on each Show, so the row reflects availability at that
            // moment.
            for (int i = 0; i < _slots.Count; i++)
            {
                Destroy(_slots[i].gameObject);
            }
            _slots.Clear();

            for (int i = 0; i < _items.Length; i++)
            {
                if (_items[i].IsAvailable(battle.PlayerTurnData, battle.OpponentTurnData))
                {
                    BattleShopItemSlot slot = Instantiate(SlotPrefab).GetComponent<BattleShopItemSlot>();
                    slot.transform.SetParent(transform, false);
                    // The buy effect stays hidden until OnBuy.
                    slot.ItemIconEffect.gameObject.SetActive(false);
                    slot.Item = _items[i];

                    _slots.Add(slot);
                }
            }
        }

        private void Select(int index)
        {
            _selectedIndex = index;
            _drag = 0f;
            UpdatePositions();

            // With no available items, SelectedItem is null and listeners hear a deselection
            // instead.
            if (_slots.Count == 0)
            {
                SelectedItem = null;

                if (OnItemDeselected != null)
                    OnItemDeselected();

                return;
            }

            SelectedItem = _slots[index].Item;

            if (OnItemSelected != null)
                OnItemSelected();
        }

        private void UpdatePositions()
        {
            for (int i = 0; i < _slots.Count; i++)
            {
                // Example: five slots, selected index 2, drag -260 px. Slot 3 gets 3 - 2 - 1.3 =
                // -0.3, so it sits just left of the centre.
                _slots[i].Position = i - _selectedIndex + _drag / ITEM_WIDTH;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The selection is cleared for the whole drag; OnEndDrag raises OnItemSelected again,
            // even for the same slot.
            SelectedItem = null;

            if (OnItemDeselected != null)
                OnItemDeselected();
        }

        public void OnDrag(PointerEventData eventData)
        {
            _drag += eventData.delta.x;
            UpdatePositions();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Without slots, a drag end changes nothing and the selection stays null.
            if (_slots.Count == 0)
                return;

            // Rounds to the nearest slot and clamps it to 0..Count-1. From index 2, a -260 px drag
            // gives round(3.3) = 3. A -1000 px drag gives 7, clamped to 4 with five slots.
            int index = Mathf.Min(Mathf.Max(Mathf.RoundToInt(_selectedIndex - _drag / ITEM_WIDTH), 0), _slots.Count - 1);

            // The sound plays only when the drag lands on another slot.
            if (index != _selectedIndex)
                SoundManager.PlayListItemSelectedSound();

            Select(index);
        }

        public void OnBuy()
        {
            // The effect plays on the slot at the current selection.
            StartCoroutine(BuyEffectCoroutine(_slots[_selectedIndex]));
        }

        private IEnumerator BuyEffectCoroutine(BattleShopItemSlot slot)
        {
            slot.ItemIconEffect.gameObject.SetActive(true);

            yield return new WaitForSeconds(BUY_EFFECT_DURATION);

            slot.ItemIconEffect.gameObject.SetActive(false);
        }
    }
}
