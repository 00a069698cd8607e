/*
 * Starts a battle. After an internet-connection check it may first offer a pending tutorial;
 * otherwise it plays the versus intro while loading the battle_core scene additively. It then
 * builds the player, opponent and shopkeeper and hands them to the loaded scene's BattleManager.
 * Tutorials go through TutorialScreen and come back by navigating to this screen again with the
 * same context, so the checks run anew with the tutorial flag set. Scene activation is held back
 * until a white cover hides the switch.
 */
using UnityEngine;
using System.Collections;
using RallaLia.DiceBreaker.Encounter;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using RallaLia.DiceBreaker.Story;
using UnityEngine.SceneManagement;

namespace RallaLia.DiceBreaker.Screens
{
	public class BattleScreen : GameScreen
	{
		public VsScreen Vs;
		public AudioClip CLIP_VS_SCREEN;

		public override bool AddMeToNavigationHistory
		{
			get
			{
				return false;
			}
		}

		public override void OnNavigateTo(object context)
		{
			BattleContext battleContext = context as BattleContext;

			// Everything runs inside this callback, so nothing starts until GameManager lets the
			// flow continue.
			Singleton<GameManager>.Instance.RequireInternetConnectionAndContinue(() =>
			{
				if (!TryPlayTutorials(battleContext))
				{
					Singleton<GameManager>.Instance.UploadGameSame();
					StartCoroutine(LoadBattleAndStart(battleContext));
				}
			});
		}

		/// <summary>
		/// Returns true when a tutorial dialog was shown; the battle then starts only from that
		/// dialog's answer, so the caller must not load it too. Tutorial 1 is offered while its
		/// flag is unset; tutorial 3 is offered once tutorial_2 is set and tutorial_3 is not.
		/// </summary>
		private bool TryPlayTutorials(BattleContext battleContext)
		{
			if (!Singleton<GameManager>.Instance.Variables.GetBool("tutorial_1"))
			{
				Singleton<MessageManager>.Instance.ShowDialogBox(
				LocalizationManager.GetLocalizedString("message_tutorial_1_content"),
				LocalizationManager.GetLocalizedString("message_tutorial_1_title"),
				DialogBox.Buttons.YesNo,
				(value) =>
				{
					if (value)
					{
						Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext()
						{
							TutorialId = "tutorial_1",
							AfterTutorialCallback = () =>
							{
								Singleton<GameManager>.Instance.Variables.SetBool("tutorial_1", true);
								// Re-entering this screen reruns OnNavigateTo; with tutorial_1 now
								// set, that branch is skipped and the tutorial 3 check or the
								// normal start follows.
								Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleScreen), battleContext);
							}
						});
					}
					else
					{
						// Declining marks the tutorial as seen and starts loading straight away,
						// without the UploadGameSame call of the normal path.
						Singleton<GameManager>.Instance.Variables.SetBool("tutorial_1", true);
						StartCoroutine(LoadBattleAndStart(battleContext));
					}
				});
				return true;
			}
			else if (Singleton<GameManager>.Instance.Variables.GetBool("tutorial_2") &&
				!Singleton<GameManager>.Instance.Variables.GetBool("tutorial_3"))
			{
				Singleton<MessageManager>.Instance.ShowDialogBox(
				LocalizationManager.GetLocalizedString("message_tutorial_3_content"),
				LocalizationManager.GetLocalizedString("message_tutorial_3_title"),
				DialogBox.Buttons.YesNo,
				(value) =>
				{
					if (value)
					{
						Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext()
						{
							TutorialId = "tutorial_3",
							AfterTutorialCallback = () =>
							{
								Singleton<GameManager>.Instance.Variables.SetBool("tutorial_3", true);
								Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleScreen), battleContext);
							}
						});
					}
					else
					{
						Singleton<GameManager>.Instance.Variables.SetBool("tutorial_3", true);
						StartCoroutine(LoadBattleAndStart(battleContext));
					}
				});
				return true;
			}
			return false;
		}

		private IEnumerator LoadBattleAndStart(BattleContext battleContext)
		{
			Singleton<AdManager>.Instance.HideBanner();

			// Portraits for the vs screen.
			this.Vs.PlayerPotrait.sprite = Singleton<GameManager>.Instance.GetPlayerPortraitSprite(battleContext.Battle.OverwrittenPlayerId);
			// The opponent portrait is looked up with the id passed through ReplaceAt(3, '0'), as
			// are the behaviour, avatar and turn portrait below; the name and dice use the
			// unchanged id.
			this.Vs.OpponentPotrait.sprite = Singleton<GameManager>.Instance.GetCharacterPortraitSprite(battleContext.Battle.OpponentId.ReplaceAt(3, '0'));

			Singleton<SoundManager>.Instance.PlayMusic(battleContext.Battle.MusicClipName);
			Singleton<SoundManager>.Instance.PlaySFX(this.CLIP_VS_SCREEN);

			// One frame passes so portraits and audio are in place before the curtain uncovers.
			yield return null;

			Singleton<ScreenTransitionManager>.Instance.Uncover(TransitionType.CurtainHorizontal, null);
			StartCoroutine(this.Vs.AnimatePortraitsAndDie(3f));
			// The coroutine holds its own reference to the versus screen, so clearing the field
			// does not stop the animation.
			this.Vs = null;

			Application.backgroundLoadingPriority = ThreadPriority.Low;
			AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("battle_core", LoadSceneMode.Additive);
			// With activation held back, isDone stays false, so the loop below keeps waiting until
			// the cover callback allows activation.
			asyncOperation.allowSceneActivation = false;
			yield return new WaitForSeconds(2f);
			Singleton<ScreenTransitionManager>.Instance.Cover(TransitionType.FadeWhite, 0.4f, () =>
			{
				asyncOperation.allowSceneActivation = true;
				Singleton<ScreenTransitionManager>.Instance.ShowLoadingIndicator();
			});
			// This wait spans the 0.4 s fade; the isDone loop then waits out the rest of the
			// activation.
			yield return new WaitForSeconds(1f);

			while (!asyncOperation.isDone)
			{
				yield return null;
			}

			// Only valid after activation, since BattleManager belongs to the newly loaded scene.
			BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;

			// // Visual Elements. ////

			// Battle background.
			battle.BattleBackground =
				Instantiate(Singleton<GameManager>.Instance.GetBattleBackground(battleContext.Battle.BattleBackgroundId))
				.GetComponent<BattleBackground>();

			// The player.
			Player player = Singleton<GameManager>.Instance.GetPlayer();
			PlayerBehaviour playerBehaviour = Instantiate(Singleton<GameManager>.Instance.GetPlayerBehaviour(battleContext.Battle.OverwrittenPlayerId)).GetComponent<PlayerBehaviour>();
			GameObject[] playerDices = Singleton<GameManager>.Instance.GetPlayerDicesPrefabs();
			battle.PlayerAvatarSprite = Singleton<GameManager>.Instance.GetPlayerAvatarSprite(battleContext.Battle.OverwrittenPlayerId);
			battle.PlayerNameString = Singleton<GameManager>.Instance.GetPlayerNameString(battleContext.Battle.OverwrittenPlayerId);

			// The character.
			Opponent opponent = Singleton<GameManager>.Instance.GetOpponent(battleContext.Battle.OpponentId);
			OpponentBehaviour opponentBehaviour = Instantiate(Singleton<GameManager>.Instance.GetCharacterBehaviour(opponent.Id.ReplaceAt(3, '0'))).GetComponent<OpponentBehaviour>();
			GameObject[] opponentDices = Singleton<GameManager>.Instance.GetOpponentDicesPrefabs(opponent.Id);
			battle.OpponentAvatarSprite = Singleton<GameManager>.Instance.GetCharacterAvatarSprite(opponent.Id.ReplaceAt(3, '0'));
			battle.OpponentNameString = Singleton<GameManager>.Instance.GetCharacterNameString(opponent.Id);

			// Load the shop keeper.
			ShopKeeperController shopkeeper = Instantiate(Singleton<GameManager>.Instance.GetInBattleShopkeeper(battleContext.Battle.ShopkeeperId)).GetComponent<ShopKeeperController>();
			battle.ShopKeeper = shopkeeper;

			// Setup avatars in turn action info.
			battle.PlayerTurnActionInfo.Portrait.sprite = Singleton<GameManager>.Instance.GetPlayerPortraitSprite(battleContext.Battle.OverwrittenPlayerId);
			battle.OpponentTurnActionInfo.Portrait.sprite = Singleton<GameManager>.Instance.GetCharacterPortraitSprite(opponent.Id.ReplaceAt(3, '0'));

			// Calculate turn.
			float playerInitiative = player.GetStatistics().Initiative + UnityEngine.Random.Range(0f, Singleton<GameManager>.Instance.GetInitiativeRandomValue());
			float opponentInitiative = opponent.GetStatistics().Initiative;
			// Only the player gets a random bonus between 0 and GetInitiativeRandomValue(), and
			// ties go to the opponent. For example, 10 plus a roll of 2.5 beats an opponent's 12,
			// while a roll of 2 makes it 12 against 12 and the opponent goes first.
			battle.PlayerFirst = playerInitiative > opponentInitiative;

			// The prefab must be assigned before Initialize runs.
			SingleSceneSingleton<BattleFxManager>.Instance.SuperAttackEffectPrefab = playerBehaviour.SuperAttackEffectPrefab;
			SingleSceneSingleton<BattleFxManager>.Instance.Initialize();

			// Loading
			yield return null;

			// Complete info in the battle information.
			battle.InitializeAndStartBattle(battleContext, player, playerBehaviour, playerDices, opponent, opponentBehaviour, opponentDices);
			// Hidden only after the battle has started, so the indicator shown in the cover
			// callback stays up through setup.
			Singleton<ScreenTransitionManager>.Instance.HideLoadingIndicator();
		}
	}
}
