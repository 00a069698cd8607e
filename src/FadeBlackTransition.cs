/*
 * Fades a full-screen black Image in or out by lerping its alpha with the transition progress.
 * OnTransitionStart shows the image and makes the CanvasGroup block input. UpdateTransition drives
 * the fade. OnTransitionEnd turns both off only after an uncovering run, so a covered screen stays
 * black and keeps blocking touches.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
	[RequireComponent(typeof(CanvasGroup))]
	public class FadeBlackTransition : TransitionBase
	{
		private static Color BLACK_OPAQUE = new Color(0f, 0f, 0f, 1f);
		private static Color BLACK_TRANSPARENT = new Color(0f, 0f, 0f, 0f);
		
		private Image fadeBlack;
		private CanvasGroup canvasGroup;

		public void Awake()
		{
			fadeBlack = GetComponent<Image>();
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public override void OnTransitionStart(bool covering)
		{
			base.OnTransitionStart(covering);
			
			fadeBlack.enabled = true;
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
		}

		public override void OnTransitionEnd(bool covering)
		{
			base.OnTransitionEnd(covering);
			
			if (!covering)
			{
				fadeBlack.enabled = false;
				canvasGroup.blocksRaycasts = false;
				canvasGroup.interactable = false;
			}
		}

		public override void UpdateTransition(float progress, bool covering)
		{
			// Color.Lerp clamps progress to 0..1; at 0.25 alpha is 0.25 while covering and 0.75
			// while uncovering.
			if (covering) fadeBlack.color = Color.Lerp(BLACK_TRANSPARENT, BLACK_OPAQUE, progress);
			else fadeBlack.color = Color.Lerp(BLACK_OPAQUE, BLACK_TRANSPARENT, progress);
		}

		public override TransitionType GetTransitionType()
		{
			return TransitionType.FadeBlack;
		}
	}
}
