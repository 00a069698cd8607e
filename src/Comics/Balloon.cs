/*
 * Shows a speaker's name and reveals a message one letter at a time while the element is visible,
 * then calls back once the whole message shows. Say starts a message, Update advances it by
 * elapsed time and Skip jumps to its end; both finish through Reveal, which clears the message and
 * callback before calling back, so the callback can start the next Say. An empty message completes
 * on its first visible Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Comics
{
    public class Balloon : AnimableVisualElement
    {
        public Text NameText;
        public Text MessageText;

        private string _message;
        private int _revealed;
        private float _elapsedTimeToRevealLetter;
        private Action _callback;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public void Say(string name, string message, Action callback)
        {
            NameText.text = name;
            MessageText.text = string.Empty;

            _message = message;
            _revealed = 0;
            _elapsedTimeToRevealLetter = 0f;
            _callback = callback;
        }

        /// <summary>
        /// With no message in progress Skip does nothing, so a second Skip cannot call back twice.
        /// </summary>
        public void Skip()
        {
            if (_message != null)
            {
                _revealed = _message.Length;
                Reveal();
            }
        }

        public void Update()
        {
            // Nothing advances while no message is set or the balloon is not fully visible.
            if (_message == null || State != TransitionState.Visible)
                return;

            _elapsedTimeToRevealLetter += Time.deltaTime;

            // One letter per TEXT_REVEALING_SPEED seconds, catching up on long frames: with 0.05
            // and a 0.12-second frame, two letters appear and 0.02 carries over.
            while (_elapsedTimeToRevealLetter > GameVariables.TEXT_REVEALING_SPEED && _revealed < _message.Length)
            {
                _elapsedTimeToRevealLetter -= GameVariables.TEXT_REVEALING_SPEED;
                _revealed++;
            }

            Reveal();
        }

        private void Reveal()
        {
            MessageText.text = _message.Substring(0, _revealed);

            if (_revealed == _message.Length)
            {
                // The callback is copied out before the fields are cleared, so a Say made inside
                // it is not wiped afterwards.
                Action callback = _callback;

                _message = null;
                _callback = null;

                if (callback != null)
                {
                    callback();
                }
            }
        }
    }
}
