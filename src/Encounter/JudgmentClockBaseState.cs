/*
 * Builds the judgment clock test data that the attack and defense states share. The hit sections
 * are cloned first, so that randomizing positions and applying modifiers act on the objects
 * returned by Clone rather than on the caller's array elements.
 */
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Encounter
{
    public abstract class JudgmentClockBaseState
    {
        /// <summary>
        /// Speed starts at the battle's base hand speed. Positions are randomized before the
        /// modifiers run, so the modifiers work on the already randomized data.
        /// </summary>
        protected static JudgmentClockData CreateJudgmentClockData(HitSectionData[] hitSections, JudgmentClockData.TestType type)
        {
            var data = new JudgmentClockData
            {
                HasModifires = false,
                Sections = CloneSectionsArray(hitSections),
                Speed = SingleSceneSingleton<BattleManager>.Instance.JudgmentClockHandBaseSpeed,
                Type = type
            };

            data.RandomizeSectionsPositions();
            ApplyModifires(data);

            return data;
        }

        private static HitSectionData[] CloneSectionsArray(HitSectionData[] hitSections)
        {
            var clones = new HitSectionData[hitSections.Length];
            for (int i = 0; i < hitSections.Length; ++i)
            {
                clones[i] = (HitSectionData) hitSections[i].Clone();
            }

            return clones;
        }

        /// <summary>
        /// Walks the player's modifier list in order and applies only the entries that implement
        /// IJudgmentClockDataModifire, skipping the rest. With an empty list the data is left
        /// unchanged.
        /// </summary>
        protected static void ApplyModifires(JudgmentClockData testData)
        {
            var modifires = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.Modifires;
            for (int i = 0; i < modifires.Count; ++i)
            {
                var clockModifire = modifires[i] as IJudgmentClockDataModifire;
                if (clockModifire != null)
                {
                    clockModifire.ApplyOnJudgmentClockData(testData);
                }
            }
        }
    }
}
