/*
 * Sets the clock hand speed to a level-dependent value from GameManager. It overwrites any earlier
 * speed rather than scaling it, so the last modifier applied wins.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class JudgmentClockHandSpeedModifire : ModifireBase, IJudgmentClockDataModifire
    {
        #region CONSTRUCTORS

        public JudgmentClockHandSpeedModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetJudgmentClockHandSpeedModifireDuration(level);
        }
        
        #endregion

        public void ApplyOnJudgmentClockData(JudgmentClockData data)
        {
            data.Speed = GameManager.Instance.GetJudgmentClockHandSpeedModifireValue(Level);
        }
    }
}
