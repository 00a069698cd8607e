/*
 * A battle state whose coroutine waits one frame and then ends.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerWinState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            // yield return null suspends for a single frame before the coroutine completes.
            yield return null;
        }
    }
}
