/*
 * Forces the clock hand to run counterclockwise whatever the level; the level only sets how many
 * turns the effect lasts.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class JudgmentClockHandDirectionModifire : ModifireBase, IJudgmentClockDataModifire
    {
        public JudgmentClockHandDirectionModifire (ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetJudgmentClockHandDirectionModifireDuration (level);
        }

        public void ApplyOnJudgmentClockData (JudgmentClockData data)
        {
            data.Direction = JudgmentClockData.ClockDirection.Counterclockwise;
        }
    }
}
