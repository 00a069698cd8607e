/*
 * A battle banner that starts deactivated, shows a text for MESSAGE_DURATION seconds and then
 * calls back. Each ShowMessage gets a new number, so a message replaced by a later one still calls
 * its callback but leaves the banner up.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Util
{
    public class BattleInfo : VisualElement
    {
        public const float MESSAGE_DURATION = 1.5f;

        public Text MessageText;

        private int _messageNumber;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public void ShowMessage(string message, Action callback)
        {
            Show();

            MessageText.text = message;

            // an inactive object runs no coroutine: the callback comes at once
            if (gameObject.activeInHierarchy)
                StartCoroutine(MessageCoroutine(++_messageNumber, callback));
            else
                callback();
        }

        public void ShowKO(Action callback)
        {
            ShowMessage(LocalizationManager.GetLocalizedString("KO"), callback);
        }

        private IEnumerator MessageCoroutine(int messageNumber, Action callback)
        {
            yield return new WaitForSeconds(MESSAGE_DURATION);

            // Example: message 1 at 0 s, message 2 at 1 s. At 1.5 s the first coroutine sees 2,
            // not 1, and skips Hide. At 2.5 s the second one hides the banner.
            if (messageNumber == _messageNumber)
                Hide();

            callback();
        }
    }
}
