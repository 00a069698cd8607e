/*
 * A battle state whose coroutine finishes immediately, with yield break and no frame wait.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class TurnEndsState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            yield break;
        }
    }
}
