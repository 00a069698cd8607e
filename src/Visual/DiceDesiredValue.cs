/*
 * Popup for choosing the value a die should become. Show(dice) stores the die, sets Original to
 * the sprite of its current value and marks the option equal to its DesiredValue. Choosing an
 * option writes DesiredValue, refreshes the marks, passes the same DiceRoll to OnSelected and
 * hides the popup. A click on the popup's own area, outside an option, hides it without changing
 * anything.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class DiceDesiredValue : AnimableVisualElement, IPointerClickHandler
    {
        public DiceRoll Dice;
        public Image Original;
        public DesiredDiceValueSelectable[] Options;

        public System.Action<DiceRoll> OnSelected;

        override public bool StartAsDeactivated
        {
            get { return true; }
        }

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();
            // Every option's callback is wired once here, so all options route through OnSelect.
            foreach (var option in Options)
            {
                option.OnSelected = OnSelect;
            }
        }

        public void OnSelect(DiceValue newValue)
        {
            SoundManager.PlayButtonClick();
            Dice.DesiredValue = newValue;
            UpdateOptions();
            // OnSelected is optional; the die is already updated before listeners hear of it.
            if (OnSelected != null)
            {
                OnSelected(Dice);
            }
            Hide();
        }
        void UpdateOptions()
        {
            foreach (var option in Options)
            {
                if (option.Value == Dice.DesiredValue)
                {
                    option.IsSelected = true;
                }
                else
                {
                    option.IsSelected = false;
                }
            }
        }
        void UpdateOriginal()
        {
            // Takes the first option matching the current Value; if none matches, Original keeps
            // its previous sprite.
            foreach (var option in Options)
            {
                if (option.Value == Dice.Value)
                {
                    Original.sprite = option.SelectedSprite;
                    break;
                }
            }
        }

        public void Show(DiceRoll dice)
        {
            Dice = dice;
            UpdateOriginal();
            UpdateOptions();
            // Sprites are updated before the element becomes visible.
            Show();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Hide();
        }
    }
}
