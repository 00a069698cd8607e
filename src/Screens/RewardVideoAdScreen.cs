/*
 * Shows a reward video ad, then continues to BattleRobottoScreen or BattleSummaryScreen depending
 * on which ad callback fires, passing its own navigation context along. If no ad is ready, it
 * waits with a loading indicator for about a minute before giving up and going to the summary.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Screens
{
    public class RewardVideoAdScreen : GameScreen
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
            if (Singleton<AdManager>.Instance.IsRewardVideoAvailable())
            {
                ShowRewardVideo(context);
            }
            else
            {
                StartCoroutine(WaitForRewardVideoToLoad(context));
            }
        }

        private static void ShowRewardVideo(object context)
        {
            // The first callback leads to BattleRobottoScreen and the second to
            // BattleSummaryScreen; both receive the same context.
            Singleton<AdManager>.Instance.ShowRewardVideo(() => ShowRobottoScreen(context), () => Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleSummaryScreen), context));
        }

        private static void ShowRobottoScreen(object context)
        {
            Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleRobottoScreen), context);
        }

        private IEnumerator WaitForRewardVideoToLoad(object context)
        {
            float timer = 0;

            yield return new WaitForSeconds(1.0f);
            Singleton<ScreenTransitionManager>.Instance.ShowLoadingIndicator();
            // The timer counts only frame time after the one-second wait, so the loop ends as soon
            // as an ad is ready or after about 60 s more, about 61 s in all.
            while (timer < 60 && !Singleton<AdManager>.Instance.IsRewardVideoAvailable())
            {
                timer += Time.deltaTime;
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.HideLoadingIndicator();

            if (Singleton<AdManager>.Instance.IsRewardVideoAvailable())
            {
                ShowRewardVideo(context);
            }
            else
            {
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleSummaryScreen), context);
            }
        }
    }
}
