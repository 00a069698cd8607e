/*
 * Runs the defense judgment clock minigame and turns its result into a higher defense chance. It
 * swaps the background for the status bar and clock, builds test data for the defense clock,
 * prompts the player, runs the test and waits for it to finish. It then raises the chance, shows
 * it as a percentage, covers the screen, restores the background and clears the test data.
 */
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerDefenseJudgmentClockState : JudgmentClockBaseState, IBattleState
    {
        /// <summary>
        /// Returns true as soon as any die's DesiredValue differs from its rolled Value, and false
        /// for an empty array.
        /// </summary>
        private bool HasPlayerSetDesiredValues()
        {
            var throwResults = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.DiceThrowResults;
            for (int i = 0; i < throwResults.Length; i++)
                if (throwResults[i].DesiredValue != throwResults[i].Value)
                    return true;
            return false;
        }

        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            // The as cast yields null if the clock is not a Visual.JudgmentClock, and the calls
            // below would then throw.
            var judgmentClock = battle.JudgmentClock as Visual.JudgmentClock;

            battle.BattleBackground.Hide(null);
            battle.PlayerStatusBar.Show(null);
            judgmentClock.Show(null);
            battle.PlayerStatusPowerups.Show(null);
            battle.OpponentStatusPowerups.Show(null);

            JudgmentClockData testData = CreateJudgmentClockData(Singleton<GameManager>.Instance.GetDefensClockSections(), JudgmentClockData.TestType.Defens);
            // The x scale is the integer value of Direction, so a negative value flips the clock
            // horizontally.
            judgmentClock.transform.localScale = new Vector3((int)testData.Direction, 1.0f, 1.0f);

            // The uncover transition is not waited on here. The prompt appears while it plays.
            Singleton<ScreenTransitionManager>.Instance.Uncover(null);

            bool infoDone = false;
            battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("TAP_AS_MUCH_AS_YOU_CAN"), () => infoDone = true);
            while (!infoDone)
                yield return null;

            judgmentClock.PerformTest(testData);

            while (!testData.TestDone)
                yield return null;

            // The gain is the original miss share scaled by the result, capped at 1. For example,
            // original 0.3, current 0.3 and result 0.5 give 0.3 + 0.7 × 0.5 = 0.65, which is
            // displayed as 65. With a current value of 0.5 and a result of 1 the sum is 1.2, which
            // is capped to 1.0.
            battle.PlayerTurnData.Statistics.DefenseChance = Mathf.Min(1.0f, battle.PlayerTurnData.Statistics.DefenseChance + (1.0f - battle.PlayerTurnData.OriginalStatistics.DefenseChance) * testData.Result);

            infoDone = false;
            battle.BattleInfo.ShowMessage(string.Format(LocalizationManager.GetLocalizedString("YOUR_DEFEENSE_CHANCE_IS"), Mathf.RoundToInt(battle.PlayerTurnData.Statistics.DefenseChance * 100)), () => infoDone = true);
            while (!infoDone)
                yield return null;

            Singleton<ScreenTransitionManager>.Instance.Cover(null);
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
                yield return null;

            battle.PlayerStatusBar.Hide(null);
            judgmentClock.Hide(null);
            battle.BattleBackground.Show(null);
            // The test data is cleared only after the screen is covered and the clock is hidden.
            testData.Clear();
        }
    }
}
