/*
 * Maps screen types to scene names and navigates between them. A navigation loads the target scene
 * asynchronously with activation held back. It then covers the screen and, in the cover callback,
 * broadcasts BeforeNavigateFrom and lets the outgoing screen return its context. Only then is the
 * scene activated and the context handed to the new screen's OnNavigateTo. A history stack of type
 * and context pairs supports NavigateBack. A busy flag drops other requests until the new scene
 * has loaded.
 */
namespace RallaLia.DiceBreaker
{
using Screens;
using SimpleMessageSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A history entry pairing a screen type with the object its OnNavigateFrom returned. NavigateBack
/// hands that object back to the restored screen's OnNavigateTo.
/// </summary>
public class GameScreenContext
{
	public Type ScreenType;
	public object Context;
}

public class ScreensManager : Singleton<ScreensManager>
{
	private bool _busy;

	/// <summary>
	/// Any screen type passed to navigation must appear here, because the dictionary indexer throws
	/// for unknown keys.
	/// </summary>
	private Dictionary<Type, string> _screenTypeSceneNameMapping = new Dictionary<Type, string>()
	{
		{ typeof(RefreshScreen),				"refresh" },
		{ typeof(MainMenuScreen),				"menu_main" },
		{ typeof(BattleScreen),					"battle" },
		{ typeof(BattleSummaryScreen),			"battle_summary" },
		{ typeof(BattleRobottoScreen),			"battle_robotto" },
		{ typeof(BattleSelectionScreen),		"menu_battle_selection" },
		{ typeof(BoxesScreen),					"menu_boxes" },
		{ typeof(DicesScreen),					"menu_dices" },
		{ typeof(DiceFusionScreen),				"menu_dice_fusion" },
		{ typeof(EpisodeSelectionScreen),		"menu_episode_selection" },
		{ typeof(PlayerProfileScreen),			"menu_player_profile" },
		{ typeof(SettingsScreen),				"menu_settings" },
		{ typeof(SettingsCalibrationScreen),	"menu_settings_calibration" },
		{ typeof(SettingsQuality),				"menu_settings_quality" },
		{ typeof(ComicScreen),					"comic" },
		{ typeof(TutorialScreen),				"tutorial" },
		{ typeof(TutorialsScreen),				"menu_tutorials" },
		{ typeof(RewardVideoAdScreen),			"reward_video_ad" },
		{ typeof(VideoAdScreen),				"video_ad" },
		{ typeof(CreditsScreen),				"credits" },
		{ typeof(ShopScreen),                   "menu_shop" }
	};

	private Stack<GameScreenContext> _history = new Stack<GameScreenContext>();

	private List<uint> _listners = new List<uint>();


	public void NavigateTo(Type screenType, object context)
	{
		// Requests made while busy are dropped, not queued.
		if (_busy)
		{
			return;
		}
		_busy = true;
		// The outgoing screen is captured now, before the new scene can replace it.
		GameScreen currentGameScreen = GameObject.FindObjectOfType<GameScreen>();

		AsyncOperation async = SceneManager.LoadSceneAsync(_screenTypeSceneNameMapping[screenType]);
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// Holding activation lets the scene load in the background during the cover animation, and
		// PassContextToNewScreen releases it later.
		async.allowSceneActivation = false;
		ScreenTransitionManager.Instance.Cover(() =>
		{
			ScreenTransitionManager.Instance.ShowLoadingIndicator();

			SMS.SendMessage(MessageType.BeforeNavigateFrom);

			// Screens that opt out of history still get OnNavigateFrom, but its return value is
			// discarded.
			if (currentGameScreen.AddMeToNavigationHistory)
			{
				_history.Push(new GameScreenContext()
				{
					ScreenType = currentGameScreen.GetType(),
					Context = currentGameScreen.OnNavigateFrom()
				});
			}
			else
			{
				currentGameScreen.OnNavigateFrom();
			}

			StartCoroutine(PassContextToNewScreen(async, context));
		});
	}

	public void NavigateBack()
	{
		if (_busy)
		{
			return;
		}
		_busy = true;
		// With an empty history the busy flag is cleared again and nothing happens.
		if (_history.Count < 1)
		{
			_busy = false;
			return;
		}

		GameScreenContext screenContext = _history.Pop();

		AsyncOperation async = SceneManager.LoadSceneAsync(_screenTypeSceneNameMapping[screenContext.ScreenType]);
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		async.allowSceneActivation = false;
		ScreenTransitionManager.Instance.Cover(() =>
		{
			ScreenTransitionManager.Instance.ShowLoadingIndicator();

			SMS.SendMessage(MessageType.BeforeNavigateFrom);

			// The screen is looked up inside the callback, when the cover has finished, and may be
			// absent.
			GameScreen gameScreen = GameObject.FindObjectOfType<GameScreen>();
			if (gameScreen != null)
			{
				gameScreen.OnNavigateFrom();
			}
			StartCoroutine(PassContextToNewScreen(async, screenContext.Context));
		});
	}

	public void ClearHistory()
	{
		_history.Clear();
	}

	private IEnumerator PassContextToNewScreen(AsyncOperation asyncOperation, object context)
	{
		asyncOperation.allowSceneActivation = true;

		// Wait until the asynchronous scene fully loads
		while (!asyncOperation.isDone)
		{
			yield return null;
		}

		// Busy is cleared as soon as loading finishes, before the new screen receives its context.
		_busy = false;

		GameScreen gameScreen = FindObjectOfType<GameScreen>();
		// If no active screen is found, OnNavigateTo is not called and the loading indicator stays
		// visible.
		if (gameScreen != null && gameScreen.isActiveAndEnabled)
		{
			gameScreen.OnNavigateTo(context);
			Resources.UnloadUnusedAssets();
			ScreenTransitionManager.Instance.HideLoadingIndicator();
		}
	}

	public override void Awake()
	{
		base.Awake();

		RegisterListners();
	}

	public void OnDestroy()
	{
		UnregisterListners();
	}
	private void RegisterListners()
	{
	}

	private void UnregisterListners()
	{
		// Every listener id collected in the list is removed from SMS, then the list is emptied so
		// the ids are not removed twice.
		for (int i = 0; i < _listners.Count; i++)
		{
			SMS.RemoveListner(_listners[i]);
		}
		_listners.Clear();
	}
}
}
