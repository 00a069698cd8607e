/*
 * Pairs a sprite with the life fraction below which AvatarBaseBehaviour shows it.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using UnityEngine;

    [Serializable]
    public class DamageLevelIndicator
    {
        public SpriteRenderer Target;

        public float MaxLifeLevel;
    }
}
