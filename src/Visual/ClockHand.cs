/*
 * Animable clock hand that starts deactivated; Position reads and writes its local Z rotation in
 * degrees.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class ClockHand : AnimableVisualElement
    {
        public Transform LightingHitTarget;

        override public bool StartAsDeactivated
        {
            get { return true; }
        }

        /// <summary>
        /// Setting replaces the whole local rotation and zeroes any X or Y tilt. Reads come back in
        /// the 0–360 range, so setting -30 reads back as 330.
        /// </summary>
        public float Position
        {
            get
            {
                return transform.localEulerAngles.z;
            }
            set
            {
                transform.localRotation = Quaternion.Euler(0,0, value);
            }
        }
    }
}
