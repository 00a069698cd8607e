/*
 * Horizontal curtain transition: two images slide together to cover the screen or apart to reveal
 * it, while the CanvasGroup blocks input as long as they are shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
	[RequireComponent(typeof(CanvasGroup))]
	public class CurtainHorizontalTransition : TransitionBase
	{
		public Image Left;
		public Image Right;

		private CanvasGroup canvasGroup;

		public void Awake()
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public override void OnTransitionStart(bool covering)
		{
			base.OnTransitionStart(covering);

			Left.enabled = true;
			Right.enabled = true;
			// Input is blocked from the start of either direction, before the curtains move.
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
		}

		public override void OnTransitionEnd(bool covering)
		{
			base.OnTransitionEnd(covering);

			// After covering, the curtains stay visible and keep blocking input; only an
			// uncovering end hides them and frees input.
			if (!covering)
			{
				Left.enabled = false;
				Right.enabled = false;
				canvasGroup.blocksRaycasts = false;
				canvasGroup.interactable = false;
			}
		}

		public override void UpdateTransition(float progress, bool covering)
		{
			// each half covers its half of the screen when closed and slides off the screen when open
			float open = covering ? 1f - progress : progress;
			// For example, covering at progress 0 gives open 1 and an offset of 0.75 screen width,
			// which is off the screen; at progress 1 the offset is 0.25 width, so each half is
			// centered on its side.
			float offset = Screen.width * (.25f + .5f * open);

			Left.transform.localPosition = new Vector3(-offset, 0f, 0f);
			Right.transform.localPosition = new Vector3(offset, 0f, 0f);
		}

		public override TransitionType GetTransitionType()
		{
			return TransitionType.CurtainHorizontal;
		}
	}
}
