/*
 * Transient screen, kept out of history, that waits one frame and then navigates back.
 * SettingsScreen goes here after a language change. It does not call the base, so it skips the
 * curtain uncover.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Screens
{
    public class RefreshScreen : GameScreen
    {       
        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public override void OnNavigateTo(object context)
        {
            StartCoroutine(WaitAndNavigateBack());
        }

        private IEnumerator WaitAndNavigateBack()
        {
            yield return null;
            Singleton<ScreensManager>.Instance.NavigateBack();
        }        
    }
}
