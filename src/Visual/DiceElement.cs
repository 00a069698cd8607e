/*
 * Clickable 3D die that mirrors a DiceRoll. Every frame it displays the roll's DesiredValue and
 * shows SelectionIndicator when that differs from the rolled Value. Clicks forward the DiceRoll to
 * OnClick if one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(Collider2D))]
    public class DiceElement : Dice3d, IPointerClickHandler
    {
        public DiceRoll Dice;

        public System.Action<DiceRoll> OnClick;
        public GameObject SelectionIndicator;

        override protected void InitializeOnAwake()
        {
            base.InitializeOnAwake();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnClick != null)
            {
                OnClick(Dice);
            }
        }

        public void Update()
        {
            // With no DiceRoll assigned, the displayed value and the indicator keep whatever state
            // they had.
            if (Dice != null)
            {
                Value = Dice.DesiredValue;
                if (Dice.Value != Dice.DesiredValue)
                {
                    SelectionIndicator.SetActive(true);
                }
                else
                {
                    SelectionIndicator.SetActive(false);
                }
            }
        }
    }
}
