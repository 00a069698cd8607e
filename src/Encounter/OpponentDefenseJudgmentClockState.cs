/*
 * Simulates the opponent's defensive judgment clock with no visuals. It raises the defense chance
 * by a random share of the remaining gap to 1, then makes six diamond rolls whose odds grow with
 * each try.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentDefenseJudgmentClockState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var turnData = SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData;
            // For example, DefenseChance 0.4 and Random.value 0.5 give 0.4 + 0.6 × 0.5 = 0.7. A
            // chance that starts within 0..1 stays within 0..1.
            turnData.Statistics.DefenseChance += (1 - turnData.Statistics.DefenseChance) * Random.value;

            for (int i = 0; i < 6; ++i)
            {
                if (Random.value < SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData.Statistics.ChanceToGetDiamond * Mathf.Pow(1 + Singleton<GameManager>.Instance.GetOpponentChanceToGetDiamondsModifire(), i))
                {
                    SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentGetPantsu();
                    SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData.Diamonds++;
                }
            }

            yield break;
        }
    }
}
