/*
 * Rolls the opponent's dice for this turn without any visuals and finishes on the same frame it
 * starts.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttackDiceThrowResultsState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData.RollDices();

            yield break;
        }
    }
}
