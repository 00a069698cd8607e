/*
 * Vertical curtain transition: a top and a bottom image slide together to cover the screen or
 * apart to reveal it, with the CanvasGroup blocking input while they are shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
	[RequireComponent(typeof(CanvasGroup))]
	public class CurtainVerticalTransition : TransitionBase
	{
		public Image Top;
		public Image Bottom;

		private CanvasGroup canvasGroup;

		public void Awake()
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public override void OnTransitionStart(bool covering)
		{
			base.OnTransitionStart(covering);

			Top.enabled = true;
			Bottom.enabled = true;
			// Input blocking starts before any movement, whichever way the transition runs.
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
		}

		public override void OnTransitionEnd(bool covering)
		{
			base.OnTransitionEnd(covering);

			// A covering end leaves both halves shown and blocking; hiding them and freeing input
			// happens only when uncovering ends.
			if (!covering)
			{
				Top.enabled = false;
				Bottom.enabled = false;
				canvasGroup.blocksRaycasts = false;
				canvasGroup.interactable = false;
			}
		}

		public override void UpdateTransition(float progress, bool covering)
		{
			// each half covers its half of the screen when closed and slides off the screen when open
			float open = covering ? 1f - progress : progress;
			// For example, uncovering at progress 0.5 gives open 0.5 and an offset of 0.5 screen
			// height, so Top sits half a screen up and Bottom half a screen down.
			float offset = Screen.height * (.25f + .5f * open);

			Top.transform.localPosition = new Vector3(0f, offset, 0f);
			Bottom.transform.localPosition = new Vector3(0f, -offset, 0f);
		}

		public override TransitionType GetTransitionType()
		{
			return TransitionType.CurtainVertical;
		}
	}
}
