/*
 * Shows localized credits text and, on any click on the screen, calls the Action passed in as the
 * navigation context.
 */
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RallaLia.DiceBreaker.Screens
{
    public class CreditsScreen : GameScreen, IPointerClickHandler
    {
        private Action _onFinished;

        public Text CreditsLabel;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            _onFinished = context as Action;
            CreditsLabel.text = LocalizationManager.GetLocalizedString("credits");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A null or non-Action context leaves _onFinished null, so a click then throws; each
            // further click calls it again.
            _onFinished();
        }
    }
}
