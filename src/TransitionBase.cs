/*
 * Base for screen transitions: optional start and end hooks, a per-frame update taking progress
 * and direction, and a type tag.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker
{
	public abstract class TransitionBase : MonoBehaviour
	{
		/// <summary>
		/// Seconds a transition lasts unless a caller chooses otherwise.
		/// </summary>
		public float DefaultTransitionDuration = 0.7f;

		public virtual void OnTransitionStart(bool covering)
		{
		}

		public virtual void OnTransitionEnd(bool covering)
		{
		}

		public abstract void UpdateTransition(float progress, bool covering);

		public abstract TransitionType GetTransitionType();
	}
}
