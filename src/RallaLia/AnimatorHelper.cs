/*
 * Animator helpers that restart a state at normalized time zero and optionally wait for it to
 * finish inside a coroutine.
 */
using UnityEngine;
using System.Collections;

namespace RallaLia
{
    public static class AnimatorHelper
    {
        public static void PlayFromBegining(Animator _animator, int _stateShortNameHash)
        {
            // Layer -1 lets the Animator pick the layer, and 0 restarts the state from its
            // beginning.
            _animator.Play(_stateShortNameHash, -1, 0f);
        }

        /// <summary>
        /// This overload has no yield, so Play happens when it is called; only the waiting is
        /// deferred until the returned enumerator is run.
        /// </summary>
        public static IEnumerator PlayFromBegining(Animator _animator, int _stateShortNameHash, System.Action _callback)
        {
            _animator.Play(_stateShortNameHash, -1, 0f);
            return WaitForAnimationEnd(_animator, _stateShortNameHash, _callback);
        }

        public static IEnumerator WaitForAnimationEnd(Animator _animator, int _stateShortNameHash, System.Action _callback = null)
        {

            // One frame passes before the first read, giving the Play call time to be reflected in
            // the state info. Only layer 0 is read.
            yield return null;
            AnimatorStateInfo animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo nextAnimatorStateInfo = _animator.GetNextAnimatorStateInfo(0);

            bool valid = false;
            // check that we're in the right animation
            int safeConter = 100;
            // Waits while the state is neither current nor the transition target. The counter
            // stops this after about 100 frames.
            while (nextAnimatorStateInfo.shortNameHash != _stateShortNameHash && animatorStateInfo.shortNameHash != _stateShortNameHash)
            {
                if (safeConter-- <= 0)
                {
                    break;
                }
                yield return null;
                animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
                nextAnimatorStateInfo = _animator.GetNextAnimatorStateInfo(0);
            };

            // manage transitions
            if (nextAnimatorStateInfo.shortNameHash == _stateShortNameHash)
            {
                // The state is still a transition target, so wait until the transition makes it
                // current.
                valid = true;
                // wait for it to end
                while (animatorStateInfo.shortNameHash != _stateShortNameHash)
                {
                    yield return null;
                    animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
                    nextAnimatorStateInfo = _animator.GetNextAnimatorStateInfo(0);
                }
            }

            // check animation normalizedTime = [0; 1]
            if (animatorStateInfo.shortNameHash == _stateShortNameHash)
            {
                // Waits until normalizedTime reaches 1 or the layer leaves the state; a looping
                // state ends at its first cycle.
                valid = true;
                // wait for it to end
                while (animatorStateInfo.shortNameHash == _stateShortNameHash && animatorStateInfo.normalizedTime < 1f)
                {
                    yield return null;
                    animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
                }
            }

            // The callback runs even when the state was never seen within the frame limit.
            if (_callback != null)
                _callback();
            yield break;
        }
    }
}
