/*
 * Simulates the opponent's attack-side judgment clock with three random diamond rolls and no
 * visuals, finishing immediately.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttackJudgmentClockState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            for (int i = 0; i < 3; ++i)
            {
                // Roll i succeeds with chance ChanceToGetDiamond × (1 + modifier)^i. For example,
                // a base of 0.2 and a modifier of 0.5 give 0.2, 0.3 and 0.45; each success logs to
                // the summary and adds one diamond.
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
