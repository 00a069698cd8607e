/*
 * Shows a rewarded or interstitial video ad if one is ready and leaves at once. Otherwise it
 * starts video loading and polls every frame for up to VIDEO_LOAD_TIMEOUT seconds, showing the
 * loading indicator only after LOADING_INDICATOR_DELAY, then shows the video or navigates back.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Screens
{
	public class VideoAdScreen : GameScreen
	{
		private const float LOADING_INDICATOR_DELAY = 1f;
		private const float VIDEO_LOAD_TIMEOUT = 10f;

		public override bool AddMeToNavigationHistory
		{
			get { return false; }
		}

		public override void OnNavigateTo(object context)
		{
			if (Singleton<AdManager>.Instance.IsVideoAvailable())
			{
				ShowVideo();
			}
			else
			{
				Singleton<AdManager>.Instance.InitializeVideo();
				StartCoroutine(WaitForVideoToLoad());
			}
		}

		private void ShowVideo()
		{
			Singleton<AdManager>.Instance.ShowVideo(null);
			// The screen is not kept in history, so navigating back returns to the screen that
			// opened it.
			Singleton<ScreensManager>.Instance.NavigateBack();
		}

		private IEnumerator WaitForVideoToLoad()
		{
			float timer = 0f;

			yield return new WaitForSeconds(LOADING_INDICATOR_DELAY);

			Singleton<ScreenTransitionManager>.Instance.ShowLoadingIndicator();

			// The timer counts only polling time, so the total wait is about 1 s delay plus up to
			// 10 s.
			while (timer < VIDEO_LOAD_TIMEOUT && !Singleton<AdManager>.Instance.IsVideoAvailable())
			{
				timer += Time.deltaTime;
				yield return null;
			}

			Singleton<ScreenTransitionManager>.Instance.HideLoadingIndicator();

			if (Singleton<AdManager>.Instance.IsVideoAvailable())
			{
				ShowVideo();
			}
			else
			{
				Singleton<ScreensManager>.Instance.NavigateBack();
			}
		}
	}
}
