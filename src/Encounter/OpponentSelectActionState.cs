/*
 * Lets the opponent's AI choose its action from both sides' turn data, then waits one frame before
 * the state ends.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentSelectActionState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            battle.OpponentBehaviour.Ai.OnActionSelection(battle.OpponentTurnData, battle.PlayerTurnData);

            yield return null;
        }
    }
}
