/*
 * Holds the results screen's roll-count text, total-time text and go button for callers to fill
 * in; it starts deactivated and adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class DiceThrowResultsUi : VisualElement
    {
        public Text ToRollText;
        public Text TotalTimeText;
        public Button GoButton;

        override public bool StartAsDeactivated
        {
            get { return true; }
        }
    }
}
