/*
 * Adds a timed show and hide to VisualElement, tracked in State. Show activates the object at once
 * and passes through Showing to Visible. Hide passes through Hiding to Hidden and deactivates the
 * object only at the end. Each transition waits TRANSITION_TIME seconds in a coroutine, and
 * starting one stops any running one, so the latest call wins.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public abstract class AnimableVisualElement : VisualElement
    {
        public const float TRANSITION_TIME = .25f;

        public enum TransitionState
        {
            Hidden,
            Showing,
            Visible,
            Hiding
        }

        public TransitionState State { get; protected set; }

        private Coroutine _transition;

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();

            // Matches the state to whether VisualElement.Awake deactivates the object.
            State = StartAsDeactivated ? TransitionState.Hidden : TransitionState.Visible;
        }

        public override void Show(Action callback = null)
        {
            // The object must be active before the coroutine can start; the callback is held back
            // until the transition ends.
            base.Show(null);

            Transit(TransitionState.Showing, TransitionState.Visible, callback);
        }

        public override void Hide(Action callback = null)
        {
            Transit(TransitionState.Hiding, TransitionState.Hidden, callback);
        }

        private void Transit(TransitionState through, TransitionState to, Action callback)
        {
            // A stopped transition never reaches EndTransition, so its callback is dropped.
            if (_transition != null)
                StopCoroutine(_transition);

            _transition = null;

            // an inactive object runs no coroutine: the transition ends at once
            if (State == to || !gameObject.activeInHierarchy)
            {
                // Example: Hide on an element already Hidden calls base.Hide and the callback at
                // once, with no wait.
                EndTransition(to, callback);
                return;
            }

            State = through;
            _transition = StartCoroutine(TransitionCoroutine(to, callback));
        }

        private IEnumerator TransitionCoroutine(TransitionState to, Action callback)
        {
            yield return new WaitForSeconds(TRANSITION_TIME);

            // Cleared before EndTransition so that a callback which starts a new transition keeps
            // that coroutine's handle.
            _transition = null;
            EndTransition(to, callback);
        }

        private void EndTransition(TransitionState to, Action callback)
        {
            State = to;

            // For Hidden, the callback goes to base.Hide, which deactivates the object first and
            // then calls it.
            if (to == TransitionState.Hidden)
                base.Hide(callback);
            else if (callback != null)
                callback();
        }
    }
}
