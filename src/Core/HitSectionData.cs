/*
 * Describes one section on a 0 to 360 range with a width and a bonus fraction; the setters clamp
 * every numeric value and Clone makes an independent copy.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RallaLia.DiceBreaker.Core
{
    public class HitSectionData : ICloneable
    {
        private float _position;
        /// <summary>
        /// Values outside 0..360 are clamped, so 400 becomes 360 and -5 becomes 0; Width uses the
        /// same bounds.
        /// </summary>
        public float Position { get { return this._position; } set { this._position = Mathf.Max(0, Mathf.Min(360, value)); } }

        private float _width;
        public float Width { get { return this._width; } set { this._width = Mathf.Max(0, Mathf.Min(360, value)); } }

        private float _bonusPercentWidth;
        /// <summary>
        /// Clamped to 0..1, so 1.5 is stored as 1.
        /// </summary>
        public float BonusPercentWidth { get { return this._bonusPercentWidth; } set { this._bonusPercentWidth = Mathf.Max(0, Mathf.Min(1f, value)); } }

        public bool BonusAtEnd;

        public object Clone()
        {
            // Copies through the setters, which leave already clamped values unchanged; the result
            // is typed object, so callers cast it to HitSectionData.
            return new HitSectionData { Position = Position, Width = Width, BonusPercentWidth = BonusPercentWidth, BonusAtEnd = BonusAtEnd };
        }
    }
}
