/*
 * Same as the black fade but with white: enabling the Image and input blocking at start, lerping
 * alpha between transparent and opaque white each update, and switching them off only when an
 * uncovering transition ends. A covering transition leaves the screen white and non-interactive
 * until the next uncover finishes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
	[RequireComponent(typeof(CanvasGroup))]
	public class FadeWhiteTransition : TransitionBase
	{
		private static Color WHITE_OPAQUE = new Color(1f, 1f, 1f, 1f);
		private static Color WHITE_TRANSPARENT = new Color(1f, 1f, 1f, 0f);
		
		private Image fadeWhite;
		private CanvasGroup canvasGroup;

		public void Awake()
		{
			fadeWhite = GetComponent<Image>();
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public override void OnTransitionStart(bool covering)
		{
			base.OnTransitionStart(covering);
			
			fadeWhite.enabled = true;
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
		}

		public override void OnTransitionEnd(bool covering)
		{
			base.OnTransitionEnd(covering);
			
			if (!covering)
			{
				fadeWhite.enabled = false;
				canvasGroup.blocksRaycasts = false;
				canvasGroup.interactable = false;
			}
		}

		public override void UpdateTransition(float progress, bool covering)
		{
			// Lerp clamps progress to 0..1; e.g. progress 0.4 gives alpha 0.4 when covering, 0.6
			// when uncovering.
			if (covering) fadeWhite.color = Color.Lerp(WHITE_TRANSPARENT, WHITE_OPAQUE, progress);
			else fadeWhite.color = Color.Lerp(WHITE_OPAQUE, WHITE_TRANSPARENT, progress);
		}

		public override TransitionType GetTransitionType()
		{
			return TransitionType.FadeWhite;
		}
	}
}
