/*
 * Row of ammo cells that starts deactivated. Setting Value clamps it to 0–4 and enables exactly
 * the first Value cell images.
 */
using UnityEngine;
using UnityEngine.UI;

using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
public class FireballAmmo : VisualElement
{
    int _value = 0;
    [SerializeField]
    Image[] _cellFills;

    override public bool StartAsDeactivated
    {
        get { return true; }
    }

    public int Value
    {
        get {
            return _value; 
        }
        set {
            // A value of 7 becomes 4 and -2 becomes 0. Cells past the fourth always stay off.
            _value = Mathf.Max(Mathf.Min(value, 4), 0);

            for( int i = 0; i < _cellFills.Length; i++ )
            {
                _cellFills[i].enabled = i < _value;
            }
        }
    }
}
}
