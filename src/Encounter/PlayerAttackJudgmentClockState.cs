/*
 * Runs one judgment clock test, in dice order, for each die whose desired value differs from its
 * roll. For each such die it builds test data from the attack sections for the predicted attack
 * time and shows the from-to values and the intro message. It then waits for the test to finish. A
 * result above zero marks the die Positive with the NICE message; anything else marks it Negative
 * with SHAME_ON_YOU. After logging, the screen is covered and the test UI is reset. The battle
 * background stays hidden throughout.
 */
using System.Collections;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerAttackJudgmentClockState : JudgmentClockBaseState, IBattleState
    {
        private bool HasPlayerSetDesiredValues()
        {
            var diceThrowResults = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.DiceThrowResults;
            for (int i = 0; i < diceThrowResults.Length; ++i)
            {
                if (diceThrowResults[i].DesiredValue != diceThrowResults[i].Value)
                {
                    return true;
                }
            }

            return false;
        }

        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            var judgmentClock = battle.JudgmentClock as JudgmentClock;
            var fromTo = battle.FromToDiceValue as FromToDiceValue;

            battle.BattleBackground.Hide();

            battle.PlayerStatusBar.Show();
            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();

            // Unchanged dice are skipped, so with no changes the state only toggles the background
            // and the status bar.
            for (int i = 0; i < battle.PlayerTurnData.DiceThrowResults.Length; ++i)
            {
                if (battle.PlayerTurnData.DiceThrowResults[i].DesiredValue != battle.PlayerTurnData.DiceThrowResults[i].Value)
                {
                    judgmentClock.Show();

                    JudgmentClockData testData = CreateJudgmentClockData(
                        Singleton<GameManager>.Instance.GetAttackSectionsFor(battle.PlayerTurnData.GetPredictedAttackTime()),
                        JudgmentClockData.TestType.Attack);

                    // The x scale takes the integer value of Direction, so a negative value
                    // mirrors the clock horizontally.
                    judgmentClock.transform.localScale = new Vector3((int) testData.Direction, 1, 1);

                    // The uncover is not awaited; the flow goes straight on to the values and the
                    // message.
                    Singleton<ScreenTransitionManager>.Instance.Uncover();

                    fromTo.Show(battle.PlayerTurnData.DiceThrowResults[i].Value, battle.PlayerTurnData.DiceThrowResults[i].DesiredValue);

                    bool infoDone = false;
                    battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("TAP_THEM_ALL"), () =>
                    {
                        infoDone = true;
                    });

                    while (!infoDone)
                    {
                        yield return null;
                    }

                    // The test starts only after the intro message callback fires, and TestDone is
                    // then polled each frame.
                    judgmentClock.PerformTest(testData);

                    while (!testData.TestDone)
                    {
                        yield return null;
                    }

                    // Only a result above zero passes; zero or a negative result counts as a fail.
                    if (testData.Result > 0f)
                    {
                        battle.PlayerTurnData.DiceThrowResults[i].TestStatus = DiceRoll.Status.Positive;
                        // infoDone is reused, so it must be cleared before each new message or the
                        // wait below would pass at once.
                        infoDone = false;
                        battle.Summary.LogPlayerAttackTest(true);
                        battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("NICE"), () =>
                        {
                            infoDone = true;
                        });
                    }
                    else
                    {
                        battle.PlayerTurnData.DiceThrowResults[i].TestStatus = DiceRoll.Status.Negative;
                        infoDone = false;
                        battle.Summary.LogPlayerAttackTest(false);
                        battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("SHAME_ON_YOU"), () =>
                        {
                            infoDone = true;
                        });
                    }

                    while (!infoDone)
                    {
                        yield return null;
                    }

                    Singleton<ScreenTransitionManager>.Instance.Cover();
                    while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
                    {
                        yield return null;
                    }

                    fromTo.Hide();
                    judgmentClock.Hide();
                    testData.Clear();
                }
            }

            battle.PlayerStatusBar.Hide();
            battle.BattleBackground.Show();
        }
    }
}
