/*
 * Startup screen. It loads the core scene additively, clears the transition cover at once and runs
 * GameManager initialization. It keeps the splash up for at least one second from Start, then
 * fades to black, loads the quality settings and opens the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace RallaLia.DiceBreaker.Screens
{
    public class SplashScreen : GameScreen
    {
        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public IEnumerator Start()
        {
            // Deadline for the minimum display time. If initialization takes 0.3 s, the loop waits
            // 0.7 s more; if it takes 1.5 s, the loop does not wait.
            float time = Time.time + 1.0f;

            SceneManager.LoadScene("core", LoadSceneMode.Additive);
            yield return null;
            Singleton<ScreenTransitionManager>.Instance.Uncover(TransitionType.FadeBlack, 0.0f, null);
            yield return StartCoroutine(Singleton<GameManager>.Instance.Initialize());

            while (time > Time.time)
            {
                yield return null;
            }
            Singleton<ScreenTransitionManager>.Instance.Cover(TransitionType.FadeBlack, 0.8f, () =>
                {
                    Singleton<QualityManager>.Instance.LoadSettings();
                    Singleton<ScreensManager>.Instance.NavigateTo(typeof(MainMenuScreen), null);
                });
        }
    }
}
