/*
 * One battle state, run as a coroutine through the enumerator it returns.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public interface IBattleState
    {
        IEnumerator ExecuteCoroutine();
    }
}
