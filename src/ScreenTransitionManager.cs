/*
 * Instantiates each transition prefab under the top canvas and registers it by TransitionType.
 * Start leaves the default transition fully covering the screen. The Cover and Uncover overloads
 * resolve a transition and a duration, then run coroutines that move progress from 0 to 1 and
 * track Phase. A request made during an animation waits for that animation to finish. The
 * top-canvas camera is on while covered and off once uncovered. Type lookups depend on Start
 * having filled the dictionary.
 */
namespace RallaLia.DiceBreaker
{
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Visual;

public class ScreenTransitionManager : Singleton<ScreenTransitionManager>
{
	public TransitionType DefaultTransition;
	public GameObject LoadingIndicatorPrefab;
	private LoadingIndicator _loadingIndicator;

	public TransitionBase CurrentTransition;
	public GameObject[] TransitionsPrefabs;
	public TransitionPhase Phase { get; private set; }

	public Camera TopCanvasCamera;
	public Canvas TopCanvas;

	/// <summary>
	/// Keys are TransitionType values cast to int. Dictionary.Add throws if two prefabs report the
	/// same type.
	/// </summary>
	private Dictionary<int, TransitionBase> _transitions = new Dictionary<int, TransitionBase>(5);

	public void ShowLoadingIndicator()
	{
		_loadingIndicator.Show(null);
	}

	public void UpdateLoadingIndicator(float progress)
	{
		_loadingIndicator.UpdateProgress(progress);
	}

	public void HideLoadingIndicator()
	{
		_loadingIndicator.Hide(null);
	}

	public override void Awake()
	{
		base.Awake();
	}

	public void Cover(System.Action callback = null)
	{
		// The duration comes from the registered transition, so a type with no prefab throws
		// KeyNotFoundException here.
		Cover(DefaultTransition, _transitions[(int)DefaultTransition].DefaultTransitionDuration, callback);
	}

	public void Cover(float duration, System.Action callback = null)
	{
		Cover(DefaultTransition, duration, callback);
	}

	public void Cover(TransitionType type, System.Action callback = null)
	{
		Cover(type, _transitions[(int)type].DefaultTransitionDuration, callback);
	}

	public void Cover(TransitionType type, float duration, System.Action callback = null)
	{
		StartCoroutine(CoverCoroutine(_transitions[(int)type], duration, callback));
	}

	// Use this for initialization
	public void Start()
	{
		for (int i = 0; i < TransitionsPrefabs.Length; i++)
		{
			GameObject instance = Instantiate(TransitionsPrefabs[i]);
			instance.transform.SetParent(TopCanvas.transform, false);

			TransitionBase transition = instance.GetComponent<TransitionBase>();
			// A prefab without a TransitionBase component stays instantiated but is never
			// registered.
			if (transition)
			{
				_transitions.Add((int)transition.GetTransitionType(), transition);
			}
		}

		_loadingIndicator = Instantiate(LoadingIndicatorPrefab).GetComponent<LoadingIndicator>();
		_loadingIndicator.transform.SetParent(TopCanvas.transform, false);

		InitializeAll();
	}

	public void Uncover(System.Action callback = null)
	{
		// Without a current transition there is nothing to uncover, and the callback is not
		// called.
		if (CurrentTransition != null)
		{
			Uncover(CurrentTransition.DefaultTransitionDuration, callback);
		}
	}

	public void Uncover(float duration, System.Action callback = null)
	{
		if (CurrentTransition != null)
		{
			StartCoroutine(UncoverCoroutine(CurrentTransition, duration, callback));
		}
	}

	public void Uncover(TransitionType type, System.Action callback = null)
	{
		Uncover(type, _transitions[(int)type].DefaultTransitionDuration, callback);
	}

	public void Uncover(TransitionType type, float duration, System.Action callback = null)
	{
		TransitionBase newTransition = _transitions[(int)type];
		TransitionBase oldTransition = CurrentTransition;
		// When the screen is covered by a different transition, the old one is snapped away and
		// the new one snapped into place. The screen stays covered, and the new transition is the
		// one animated out.
		if (oldTransition != null && Phase == TransitionPhase.Covered && oldTransition != newTransition)
		{
			UncoverFast(oldTransition);
		}
		CoverFast(newTransition);

		StartCoroutine(UncoverCoroutine(newTransition, duration, callback));
	}

	protected IEnumerator WaitForTransitionEnd()
	{
		while (Phase == TransitionPhase.Covering || Phase == TransitionPhase.Uncovering)
		{
			yield return null;
		}
	}

	private IEnumerator CoverCoroutine(TransitionBase transition, float duration, System.Action callback = null)
	{
		// Waiting here stops two coroutines from driving transitions at the same time.
		if (Phase == TransitionPhase.Covering || Phase == TransitionPhase.Uncovering)
		{
			yield return StartCoroutine(WaitForTransitionEnd());
		}

		// If the screen is already covered, the animation is skipped but the callback still runs,
		// so callers relying on it, such as scene loading, continue.
		if (Phase == TransitionPhase.Covered)
		{
			if (callback != null)
			{
				callback();
			}
			yield break;
		}

		CurrentTransition = transition;
		TopCanvasCamera.enabled = true;
		transition.OnTransitionStart(true);

		float time = 0f;
		float progress = 0f;

		// A zero duration jumps straight to full progress in the same frame, and Phase never
		// becomes Covering.
		if (duration == 0f)
		{
			progress = 1f;
			transition.UpdateTransition(progress, true);
		}
		else
		{
			Phase = TransitionPhase.Covering;
			while (time < duration)
			{
				time += Time.deltaTime;
				// With a duration of 0.5 and 0.2-second frames, progress goes 0.4, 0.8, then 1.0,
				// because 1.2 is clamped.
				progress = Mathf.Clamp01(time / duration);
				transition.UpdateTransition(progress, true);
				yield return null;
			}
		}

		transition.OnTransitionEnd(true);
		Phase = TransitionPhase.Covered;
		if (callback != null)
		{
			callback();
		}
	}

	private void InitializeAll()
	{
		// Every transition is first snapped out, so only the default one is left covering the
		// screen.
		foreach (TransitionBase item in _transitions.Values)
		{
			UncoverFast(item);
		}
		CoverFast(_transitions[(int)DefaultTransition]);
		Phase = TransitionPhase.Covered;
	}

	private void CoverFast(TransitionBase transition)
	{
		TopCanvasCamera.enabled = true;
		transition.OnTransitionStart(true);
		transition.UpdateTransition(1, true);
		transition.OnTransitionEnd(true);
		CurrentTransition = transition;
		Phase = TransitionPhase.Covered;
	}

	private void UncoverFast(TransitionBase transition)
	{
		transition.OnTransitionStart(false);
		transition.UpdateTransition(1, false);
		transition.OnTransitionEnd(false);
		CurrentTransition = transition;
		TopCanvasCamera.enabled = false;
		Phase = TransitionPhase.Uncovered;
	}

	private IEnumerator UncoverCoroutine(TransitionBase transition, float duration, System.Action callback = null)
	{
		if (Phase == TransitionPhase.Covering || Phase == TransitionPhase.Uncovering)
		{
			yield return StartCoroutine(WaitForTransitionEnd());
		}
		// Unlike the cover path, an already uncovered screen returns without calling the callback.
		if (Phase == TransitionPhase.Uncovered)
		{
			yield break;
		}
		CurrentTransition = transition;

		transition.OnTransitionStart(false);

		float time = 0f;
		float progress = 0f;

		if (duration == 0f)
		{
			progress = 1f;
			transition.UpdateTransition(progress, false);
		}
		else
		{
			Phase = TransitionPhase.Uncovering;
			while (time < duration)
			{
				time += Time.deltaTime;
				progress = Mathf.Clamp01(time / duration);
				transition.UpdateTransition(progress, false);
				yield return null;
			}
		}

		transition.OnTransitionEnd(false);
		// The camera is switched off only after the transition has finished playing out.
		TopCanvasCamera.enabled = false;
		Phase = TransitionPhase.Uncovered;
		if (callback != null)
		{
			callback();
		}
	}
}

}
