/*
 * A time readout that starts hidden. Setting Value shows it with one decimal, floored at zero:
 * -0.3 shows "0.0" and 2.46 shows "2.5".
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class TimerElement : VisualElement
    {
        public Text TimeText;

        private float _value;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public float MaxValue { get; set; }

        public float Value
        {
            get { return _value; }
            set
            {
                _value = value;
                TimeText.text = string.Format("{0:0.0}", Mathf.Max(0f, value));
            }
        }
    }
}
