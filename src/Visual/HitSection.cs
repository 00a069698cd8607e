/*
 * Hit state for one clock section. TestForHit and TestForBonusHit check an angle against the
 * section's arc and store the result in Hit and BonusHit. Bounds use the same Position, Width and
 * bonus share that ClockSections draws, widened by MISS_ERROR.
 */
using UnityEngine;


namespace RallaLia.DiceBreaker.Visual
{
    using RallaLia.DiceBreaker.Core;

    public class HitSection
    {
        public const float MISS_ERROR = 0.6f;

        public HitSectionData Data;
        public bool Hit;
        public bool BonusHit;

        public bool TestForHit(float angle)
        {
            // For Position 90 and Width 40, angles from 69.4 to 110.6 count as a hit.
            var leftBound = Data.Position - Data.Width * 0.5f - MISS_ERROR;
            var rightBound = Data.Position + Data.Width * 0.5f + MISS_ERROR;

            return Hit = (leftBound <= angle && angle <= rightBound);
        }

        public bool TestForBonusHit(float angle)
        {
            float interval_start = 0f;
            float interval_end = 0f;

            // interval_end is the lower bound in both branches. For Position 90, Width 40 and
            // BonusPercentWidth 0.25 with BonusAtEnd, start is 110.6 and end is 110.6 - 10 - 0.6 =
            // 100. Without BonusAtEnd, end is 69.4 and start is 69.4 + 10 + 0.6 = 80.
            if (Data.BonusAtEnd)
            {
                interval_start = Data.Position + Data.Width * 0.5f + MISS_ERROR;
                interval_end = interval_start - Data.BonusPercentWidth * Data.Width - MISS_ERROR;
            }
            else
            {
                interval_end = Data.Position - Data.Width * 0.5f - MISS_ERROR;
                interval_start = interval_end + Data.BonusPercentWidth * Data.Width+ MISS_ERROR;
            }

            // A zero bonus share never scores a bonus, and BonusHit is overwritten even when the
            // test fails.
            return BonusHit = Data.BonusPercentWidth > 0 && (interval_end <= angle && angle <= interval_start);
        }

    }
}
