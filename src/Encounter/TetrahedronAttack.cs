/*
 * An opponent attack that multiplies damage to the player by AttackModifire before the base
 * reduction. TetrahedronDefense sets this multiplier.
 */
using System;

namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using UnityEngine;
    using RallaLia.DiceBreaker.Visual;
    using RallaLia.DiceBreaker.Core;


    public class TetrahedronAttack : OpponentAttack
    {
        [NonSerialized]
        public float AttackModifire = 1;

        protected override void DecreasePlayerLife(ref float damage)
        {
            // The damage is scaled in place through the ref parameter, so later hit effects see
            // the multiplied value.
            damage = damage * AttackModifire;
            base.DecreasePlayerLife(ref damage);
        }
    }
}
