/*
 * A die drawn as a 3D model and visible from the start. Setting Value turns DiceSlot to the
 * rotation that GameVariables.ValueRotations holds at the value's integer index.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class Dice3d : VisualElement
    {
        public Transform DiceSlot;

        private DiceValue _value;

        public override bool StartAsDeactivated
        {
            get { return false; }
        }

        public DiceValue Value
        {
            get { return _value; }
            set
            {
                _value = value;
                DiceSlot.localRotation = GameVariables.ValueRotations[(int)value];
            }
        }
    }
}
