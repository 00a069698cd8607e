/*
 * A dialog box with an extra object slot for an icon.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class DialogBoxWithIcon : DialogBox
    {
        public GameObject IconSlot;
    }
}
