/*
 * Takes no action for the opponent's win and ends after one frame.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentWinState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            yield return null;
        }
    }
}
