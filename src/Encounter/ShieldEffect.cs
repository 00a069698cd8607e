/*
 * An animable visual element that starts deactivated by overriding StartAsDeactivated.
 */
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class ShieldEffect : AnimableVisualElement
    {
        public override bool StartAsDeactivated
        {
            get { return true; }
        }
    }
}
