/*
 * Marks the start of the opponent's turn; it does nothing and ends immediately.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentTurnBeginState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            yield break;
        }
    }
}
