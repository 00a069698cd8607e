/*
 * Replaces the clock hand's position function with a non-linear one chosen by level. Lv1 raises
 * progress to the power 1.2, so the hand starts slow and speeds up. Lv2 uses a power of 0.829, so
 * it starts fast and slows down. Lv3 to Lv6 add a sine wobble to linear motion with an amplitude
 * of 360 / 70, about 5.14 degrees. The oscillation frequency grows with the level, and Lv6 flips
 * the sine's sign. Every function maps progress 0 to 0 degrees, and the power curves map 1 to 360.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class JudgmentClockHandRandomSpeedModifire : ModifireBase, IJudgmentClockDataModifire
    {
        #region CONSTRUCTORS

        public JudgmentClockHandRandomSpeedModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetJudgmentClockHandMotionModifireDuration(level);
        }
        
        #endregion

        #region PUBLIC_METHODS

        public void ApplyOnJudgmentClockData(JudgmentClockData data)
        {
            // Levels outside Lv1..Lv6, such as None, match no case and leave the existing
            // CalculatePosition untouched.
            switch (Level)
            {
                case ItemLevel.Lv1:
                    data.CalculatePosition = ClockSpeedFunction_Level1;
                    break;
                case ItemLevel.Lv2:
                    data.CalculatePosition = ClockSpeedFunction_Level2;
                    break;
                case ItemLevel.Lv3:
                    data.CalculatePosition = ClockSpeedFunction_Level3;
                    break;
                case ItemLevel.Lv4:
                    data.CalculatePosition = ClockSpeedFunction_Level4;
                    break;
                case ItemLevel.Lv5:
                    data.CalculatePosition = ClockSpeedFunction_Level5;
                    break;
                case ItemLevel.Lv6:
                    data.CalculatePosition = ClockSpeedFunction_Level6;
                    break;
            }
        }

        public static float ClockSpeedFunction_Level1(float normalizedPosition)
        {
            // For example, at progress 0.5 this gives 0.5^1.2 * 360, about 157 degrees, behind the
            // linear 180.
            return Mathf.Pow(normalizedPosition, 1.2f) * 360f;
        }

        public static float ClockSpeedFunction_Level2(float normalizedPosition)
        {
            // At progress 0.5 this gives about 203 degrees, ahead of the linear 180.
            return Mathf.Pow(normalizedPosition, 0.829f) * 360f;
        }

        public static float ClockSpeedFunction_Level3(float normalizedPosition)
        {
            // The multiplier on normalizedPosition, here 2, 4, 6 and 8 across Lv3 to Lv6, controls
            // how many wobbles happen per sweep.
            return (Mathf.Sin(-9.424778f / 2f * normalizedPosition * 2f) / 70f + normalizedPosition) * 360f;
        }

        public static float ClockSpeedFunction_Level4(float normalizedPosition)
        {
            return (Mathf.Sin(-9.424778f / 2f * normalizedPosition * 4f) / 70f + normalizedPosition) * 360f; 
        }

        public static float ClockSpeedFunction_Level5(float normalizedPosition)
        {
            return (Mathf.Sin(-9.424778f / 2f * normalizedPosition * 6f) / 70f + normalizedPosition) * 360f;
        }

        public static float ClockSpeedFunction_Level6(float normalizedPosition)
        {
            return (Mathf.Sin(9.424778f / 2f * normalizedPosition * 8f) / 70f + normalizedPosition) * 360f;
        }
        #endregion
    }
}
