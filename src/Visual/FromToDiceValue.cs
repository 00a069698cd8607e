/*
 * Shows a die's current and desired value side by side, taking each sprite from _diceValueSprites
 * at the DiceValue's integer value.
 */
using UnityEngine;
using UnityEngine.UI;

using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
    public class FromToDiceValue : VisualElement
    {
        [SerializeField]
        Image _fromImage;
        [SerializeField]
        Image _toImage;
        [SerializeField]
        Sprite[] _diceValueSprites;
        override public bool StartAsDeactivated
        {
            get { return true; }
        }

        public void Show( DiceValue current, DiceValue desired)
        {
            base.Show();

            // _diceValueSprites needs an entry at each used DiceValue's integer value, or the
            // lookup throws. The sprites are set after base.Show.
            _fromImage.sprite = _diceValueSprites[(int)current];
            _toImage.sprite = _diceValueSprites[(int)desired];
        }
    }

}
