/*
 * An image slot of the comic board that starts hidden, shown and hidden through its base element.
 */
using UnityEngine.UI;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Comics
{
    public class BoardSlot : AnimableVisualElement
    {
        public Image Image;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }
    }
}
