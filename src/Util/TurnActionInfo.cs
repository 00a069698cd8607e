using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Util
{
    public class TurnActionInfo : VisualElement
    {
        public const float BANNER_DURATION = 1.5f;

        public Image Portrait;
        public Text ActionText;

        private int _bannerNumber;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public void ShowAndAnimate(BattleAction action, Action callback)
        {
            Show();

            ActionText.text = LocalizationManager.GetLocalizedString(action.ToString().ToUpper());

            // an inactive object runs no coroutine: the callback comes at once
            if (gameObject.activeInHierarchy)
                StartCoroutine(BannerCoroutine(++_bannerNumber, callback));
            else
                callback();
        }

        private IEnumerator BannerCoroutine(int bannerNumber, Action callback)
        {
            yield return new WaitForSeconds(BANNER_DURATION);

            if (bannerNumber == _bannerNumber)
                Hide();

            callback();
        }
    }
}
