/*
 * Widens the bonus part of every hit section by (1 + value), where the value depends on the level.
 * For example, 0.5 turns a bonus width of 20 into 30.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class IncreaseBonusHitSectionsModifire : ModifireBase, IJudgmentClockDataModifire
    {
        public IncreaseBonusHitSectionsModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetIncreaseBonusHitSectionsModifireDuration(level);
        }

        public void ApplyOnJudgmentClockData(JudgmentClockData data)
        {
            for (int i = 0; i < data.Sections.Length; i++)
            {
                data.Sections[i].BonusPercentWidth *= (1 + GameManager.Instance.GetIncreaseBonusHitSectionsModifireValue(Level));
            }
        }
    }
}
