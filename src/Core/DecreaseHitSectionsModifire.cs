/*
 * Narrows every hit section of the judgment clock by the same fraction. A value of 0.2 turns a
 * 40-degree section into 32 degrees, and the value is looked up again for each section.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class DecreaseHitSectionsModifire : ModifireBase, IJudgmentClockDataModifire
    {
        public DecreaseHitSectionsModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetDecreaseHitSectionsModifireDuration(level);
        }

        public void ApplyOnJudgmentClockData(JudgmentClockData data)
        {
            for (int i = 0; i < data.Sections.Length; i++)
            {
                data.Sections[i].Width *= (1 - GameManager.Instance.GetDecreaseHitSectionsModifireValue(Level));
            }
        }
    }
}
