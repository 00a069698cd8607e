/*
 * Runs one battle between the player and an opponent as a single coroutine that steps through a
 * fixed sequence of state objects each round. InitializeAndStartBattle wires in the characters,
 * their behaviours and dice skins, and builds or reuses one CharacterTurnData per side. That turn
 * data is the shared state that the states, the item handlers (potion, shield, special attack) and
 * the per-frame healing all read and change. At the start of each half-turn, statistics are
 * rebuilt from the character and then adjusted by its modifiers. When either side's life crosses
 * its end threshold, EndBattle picks the next screen from the battle's result and its continuation
 * or cutscene settings.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Encounter;
using RallaLia.DiceBreaker.Screens;
using RallaLia.DiceBreaker.Util;
using RallaLia.DiceBreaker.Visual;
using SimpleMessageSystem;
using Random = UnityEngine.Random;

namespace RallaLia.DiceBreaker
{
	/// <summary>
	/// Only one instance exists per scene, reached through SingleSceneSingleton, which is also how
	/// the handlers below log to Summary.
	/// </summary>
	public class BattleManager : SingleSceneSingleton<BattleManager>
	{
		/// <summary>
		/// Supplies the difficulty, the win threshold, whether player life is restored, the
		/// follow-up battle and the cutscene ids used by EndBattle.
		/// </summary>
		private Battle _battle;

		private Player _player;

		private Opponent _opponent;

		[NonSerialized]
		public GameObject[] OpponentDicesSkinsPrefabs;

		[NonSerialized]
		public GameObject[] PlayerDicesSkinsPrefabs;

		[NonSerialized]
		public PlayerBehaviour PlayerBehaviour;

		[NonSerialized]
		public OpponentBehaviour OpponentBehaviour;

		[NonSerialized]
		public CharacterTurnData PlayerTurnData;

		[NonSerialized]
		public CharacterTurnData OpponentTurnData;

		/// <summary>
		/// When false, the first loop iteration skips the player's half, so the opponent acts
		/// first. Every later iteration includes the player's half.
		/// </summary>
		[NonSerialized]
		public bool PlayerFirst = true;

		[NonSerialized]
		public Sprite PlayerAvatarSprite;

		[NonSerialized]
		public Sprite OpponentAvatarSprite;

		[NonSerialized]
		public string PlayerNameString;

		[NonSerialized]
		public string OpponentNameString;

		/// <summary>
		/// Incremented once per round, with a round covering both halves. ActivateShield watches it
		/// to end shields when a new round starts, and EndBattle carries it into a follow-up
		/// battle.
		/// </summary>
		private int _turnNumber;

		[NonSerialized]
		public VisualElement BattleBackground;

		public VisualElement BtnAttackAction;

		public VisualElement BtnDefendAction;

		public VisualElement BtnShopAction;

		public VisualElement PlayerStatus;

		public VisualElement PlayerStatusBar;

		public VisualElement PlayerStatusPowerups;

		public VisualElement OpponentStatusPowerups;

		public VisualElement OpponentStatus;

		public VisualElement ShopControls;

		public VisualElement ShopDialogBalloon;

		public VisualElement ShopKeeper;

		public VisualElement ShopItems;

		public VisualElement PlayerDiceThrowAnimation;

		public VisualElement OpponentDiceThrowAnimation;

		public VisualElement DiceThrowResultsControls;

		public VisualElement PlayerDiceThrowResults;

		public VisualElement DiceThrowResults;

		public VisualElement DiceDesiredValue;

		public VisualElement JudgmentClock;

		public VisualElement FromToDiceValue;

		public VisualElement Timer;

		public VisualElement BtnUseSpecialAttack;
	public VisualElement BtnUsePotion;
	public VisualElement BtnUseShield;

		public TurnActionInfo PlayerTurnActionInfo;

		public TurnActionInfo OpponentTurnActionInfo;

		public BattleInfo BattleInfo;

		/// <summary>
		/// Each state is run only through ExecuteCoroutine from BattleCoroutine, so their order is
		/// set entirely by that loop.
		/// </summary>
		private IBattleState _beginingOfBattle = new BeginingOfBattleState();

		private IBattleState _turnEnds = new TurnEndsState();

		private IBattleState _playerTurnBegin = new PlayerTurnBeginState();

		private IBattleState _playerSelectAction = new PlayerSelectActionState();

		private IBattleState _playerShoping = new PlayerShopingState();

		private IBattleState _playerAttackDiceThrow = new PlayerAttackDiceThrowAniemationState();

		private IBattleState _playerAttackDiceThrowResults = new PlayerAttackDiceThrowResultsState();

		private IBattleState _playerAttackJudgmentClock = new PlayerAttackJudgmentClockState();

		private IBattleState _playerAttackSummary = new PlayerAttackIntroAnimationState();

		private IBattleState _playerAttack = new PlayerAttackState();

		private IBattleState _playerAttackAnimation = new PlayerAttackAnimationState();

		private IBattleState _playerDefenseAnimation = new PlayerDefenseAnimationState();

		private IBattleState _playerDefenseJudgmentClock = new PlayerDefenseJudgmentClockState();

		private IBattleState _playerWin = new PlayerWinState();

		private IBattleState _opponentTurnBegin = new OpponentTurnBeginState();

		private IBattleState _opponentSelectAction = new OpponentSelectActionState();

		private IBattleState _opponentShoping = new OpponentShopingState();

		private IBattleState _opponentAttackDiceThrow = new OpponentAttackDiceThrowAnimationState();

		private IBattleState _opponentAttackDiceThrowResults = new OpponentAttackDiceThrowResultsState();

		private IBattleState _opponentAttackJudgmentClock = new OpponentAttackJudgmentClockState();

		private IBattleState _opponentAttackSummary = new OpponentAttackIntroAnimationState();

		private IBattleState _opponentAttack = new OpponentAttackState();

		private IBattleState _opponentAttackAnimation = new OpponentAttackAnimationState();

		private IBattleState _opponentDefenseAnimation = new OpponentDefenseAnimationState();

		private IBattleState _opponentDefenseJudgmentClock = new OpponentDefenseJudgmentClockState();

		private IBattleState _opponentWin = new OpponentWinState();

		/// <summary>
		/// Holds callbacks registered before initialization until InvokeAfterInitialization flushes
		/// them.
		/// </summary>
		private List<Action> _callbacks = new List<Action>();

		/// <summary>
		/// Set once turn data exists and never reset here; it decides whether callbacks run now or
		/// are queued.
		/// </summary>
		private bool _isInitialized;

		public BattleSummary Summary { get; private set; }

		/// <summary>
		/// Reads the opponent, so it is only valid after InitializeAndStartBattle has assigned
		/// _opponent.
		/// </summary>
		public float JudgmentClockHandBaseSpeed
		{
			get
			{
				return _opponent.JudgmentClockHandSpeed;
			}
		}

		public DificultyLevel Dificulty
		{
			get
			{
				return _battle.Dificulty;
			}
		}

		/// <summary>
		/// Autosave stays off for the whole battle and is turned back on only in EndBattle. Turn
		/// data in the context means a battle continued from a previous one: the player keeps their
		/// life unless RestartPlayerLife is set.
		/// </summary>
		public void InitializeAndStartBattle(BattleContext battleContext, Player player, PlayerBehaviour playerBehaviour, GameObject[] playerDicesSkinsPrefabs, Opponent opponent, OpponentBehaviour opponentBehaviour, GameObject[] opponentDicesSkinsPrefabs)
		{
			GameManager.Instance.AutoSaveEnabled = false;
			Summary = new BattleSummary(player, opponent);
			_battle = battleContext.Battle;
			_player = player;
			PlayerBehaviour = playerBehaviour;
			PlayerDicesSkinsPrefabs = playerDicesSkinsPrefabs;
			_opponent = opponent;
			OpponentBehaviour = opponentBehaviour;
			OpponentDicesSkinsPrefabs = opponentDicesSkinsPrefabs;
			InitializeVisualElements();
			_turnNumber = battleContext.TurnNumber;
			if (battleContext.PlayerTurnData != null)
			{
				PlayerTurnData = battleContext.PlayerTurnData;
				if (_battle.RestartPlayerLife)
				{

					PlayerTurnData.Life = PlayerTurnData.Statistics.Life;
				}
			}
			else
			{
				CreatePlayerTurnDate();
			}
			if (battleContext.OpponentTurnData != null)
			{
				OpponentTurnData = battleContext.OpponentTurnData;
                // Reused opponent data keeps its counters and modifiers, but its maximum life
                // comes from the new opponent and it starts at full life.
                OpponentTurnData.Statistics.Life = _opponent.GetStatistics().Life;
                OpponentTurnData.Life = OpponentTurnData.Statistics.Life;
			}
			else
			{
				CreateOpponentTurnDate();
			}
			_isInitialized = true;
			// Passing null here only runs the callbacks that were queued while the manager was
			// uninitialized.
			InvokeAfterInitialization(null);
			// Started last, so every state sees fully assigned turn data, behaviours and visual
			// elements.
			StartCoroutine(BattleCoroutine());
		}

		/// <summary>
		/// Before initialization a non-null callback is queued. Afterwards, queued callbacks run in
		/// reverse order of registration, so the last one added runs first. The queue is then
		/// cleared and the given callback runs immediately.
		/// </summary>
		public void InvokeAfterInitialization(Action callback)
		{
			if (_isInitialized)
			{
				if (_callbacks.Count > 0)
				{
					for (int i = _callbacks.Count - 1; i >= 0; i--)
					{
						_callbacks[i]();
					}
					_callbacks.Clear();
				}
				if (callback != null)
				{
					callback();
				}
			}
			else if (callback != null)
			{
				_callbacks.Add(callback);
			}
		}

		private void InitializeVisualElements()
		{
			BtnAttackAction.Initialize();
			BtnDefendAction.Initialize();
			BtnShopAction.Initialize();
			PlayerStatus.Initialize();
			PlayerStatusBar.Initialize();
			PlayerStatusPowerups.Initialize();
			OpponentStatusPowerups.Initialize();
			OpponentStatus.Initialize();
			ShopControls.Initialize();
			ShopDialogBalloon.Initialize();
			ShopItems.Initialize();
			ShopKeeper.Initialize();
			PlayerDiceThrowAnimation.Initialize();
			OpponentDiceThrowAnimation.Initialize();
			DiceThrowResultsControls.Initialize();
			PlayerDiceThrowResults.Initialize();
			DiceThrowResults.Initialize();
			DiceDesiredValue.Initialize();
			JudgmentClock.Initialize();
			FromToDiceValue.Initialize();
			Timer.Initialize();
			BtnUseSpecialAttack.Initialize();
			BtnUsePotion.Initialize();
			BtnUseShield.Initialize();
			PlayerTurnActionInfo.Initialize();
			OpponentTurnActionInfo.Initialize();
			BattleInfo.Initialize();
		}

		/// <summary>
		/// Only the player gets OriginalStatistics here; the opponent's is filled in by
		/// ClearStatistics at the first turn refresh.
		/// </summary>
		private void CreatePlayerTurnDate()
		{
			PlayerTurnData = new CharacterTurnData();
			PlayerTurnData.IsPlayer = true;

			PlayerTurnData.Equipment = _player.Equipment;
			PlayerTurnData.OriginalStatistics = _player.GetStatistics();
			PlayerTurnData.Statistics = _player.GetStatistics();

			SetInitialTurnDataValues(ref PlayerTurnData);
		}

		private void CreateOpponentTurnDate()
		{
			OpponentTurnData = new CharacterTurnData();
			OpponentTurnData.IsPlayer = false;

			OpponentTurnData.Equipment = _opponent.Equipment;
			OpponentTurnData.Statistics = _opponent.GetStatistics();
			
			SetInitialTurnDataValues(ref OpponentTurnData);
		}

		/// <summary>
		/// Starts each side with full life, no diamonds and no potions, shields or special attacks.
		/// </summary>
		private void SetInitialTurnDataValues(ref CharacterTurnData turnData)
		{
			turnData.Action = BattleAction.Undefined;
			turnData.Life = turnData.Statistics.Life;
			turnData.Diamonds = 0;
			turnData.NumberOfPotions = 0;
			turnData.NumberOfShields = 0;
			turnData.NumberOfSpecialAttacks = 0;
		}

		/// <summary>
		/// Only the player's action and cumulative damage are cleared. The opponent keeps the
		/// action from its last turn, and BattleCoroutine checks that action to decide whether the
		/// opponent is defending against this attack.
		/// </summary>
		private void OnBeginNewPlayerTurn()
		{
			ClearLastTurnData(ref PlayerTurnData);
			
			RefreshStatisticsAndModifires(ref PlayerTurnData, true);
			RefreshStatisticsAndModifires(ref OpponentTurnData, true);
		}

		/// <summary>
		/// Mirror of the player case: the player's last action survives, which lets a Defend choice
		/// apply to the opponent's attack.
		/// </summary>
		private void OnBeginNewOpponentTurn()
		{
			ClearLastTurnData(ref OpponentTurnData);

			RefreshStatisticsAndModifires(ref PlayerTurnData, false);
			RefreshStatisticsAndModifires(ref OpponentTurnData, false);
		}

		private static void ClearLastTurnData(ref CharacterTurnData turnData)
		{
			turnData.Action = BattleAction.Undefined;
			turnData.CumulateDamage = 0f;
		}

		/// <summary>
		/// Statistics are reset first so that modifier effects never stack across turns. Each
		/// modifier is then told a turn passed, and used ones are removed. The walk goes backwards
		/// so RemoveAt does not skip the next entry. Finally, the remaining ITurnDataModifire
		/// entries are applied to the freshly rebuilt statistics. Applying before the reset would
		/// have them wiped.
		/// </summary>
		private void RefreshStatisticsAndModifires(ref CharacterTurnData turnData, bool isPlayerTurn)
		{
			ClearStatistics(ref turnData);
			for (int i = turnData.Modifires.Count - 1; i >= 0; i--)
			{
				turnData.Modifires[i].OnNextTurn(isPlayerTurn);
				if (turnData.Modifires[i].Used)
				{
					turnData.Modifires.RemoveAt(i);
				}
			}

			for(int i = 0; i < turnData.Modifires.Count; i++)
			{
				ITurnDataModifire modifire = turnData.Modifires[i] as ITurnDataModifire;
				if(modifire != null)
				{
					modifire.ApplyOnCharacterTurnData(turnData, isPlayerTurn);
				}
			}
		}

		/// <summary>
		/// Rebuilds both statistics objects from the character, discarding every modifier effect
		/// applied so far.
		/// </summary>
		private void ClearStatistics(ref CharacterTurnData turnData)
		{
            turnData.OriginalStatistics = turnData.IsPlayer ? _player.GetStatistics() : _opponent.GetStatistics();
            turnData.Statistics = turnData.IsPlayer ? _player.GetStatistics() : _opponent.GetStatistics();
		}

		/// <summary>
		/// Strips modifier effects from both sides. Modifiers still in the list are applied again
		/// at the next half-turn refresh.
		/// </summary>
		public void HarmonizerUsed()
		{
			ClearStatistics(ref PlayerTurnData);
			ClearStatistics(ref OpponentTurnData);
		}

		/// <summary>
		/// Healing is per-frame so potions fill life gradually instead of instantly.
		/// </summary>
		public void Update()
		{
			HealingUpdate();
		}

		/// <summary>
		/// The first yield waits one frame before the life messages are sent. Each round then
		/// increments the turn number, runs the player's half (unless skipped), checks for an end,
		/// runs the opponent's half and then the turn-end state.
		/// </summary>
		private IEnumerator BattleCoroutine()
		{
			yield return null;

			SMS.SendMessage(MessageType.PlayerLifesNumberChanged);
			SMS.SendMessage(MessageType.OpponentLifesNumberChanged);
            
			yield return StartCoroutine(_beginingOfBattle.ExecuteCoroutine());
			bool dontSkipPlayerTurn = PlayerFirst;
			while (!HasBattleEnded())
			{
				_turnNumber++;
				if (dontSkipPlayerTurn)
				{

					OnBeginNewPlayerTurn();
					yield return StartCoroutine(_playerTurnBegin.ExecuteCoroutine());
					// Shopping resets the action to Undefined so selection repeats. Only Attack or
					// Defend leave this loop, and any other value throws below.
					while (PlayerTurnData.Action == BattleAction.Undefined)
					{
						yield return StartCoroutine(_playerSelectAction.ExecuteCoroutine());
						if (PlayerTurnData.Action == BattleAction.Shop)
						{
							yield return StartCoroutine(_playerShoping.ExecuteCoroutine());
							PlayerTurnData.Action = BattleAction.Undefined;
						}
					}
					if (PlayerTurnData.Action == BattleAction.Attack)
					{
						
						yield return StartCoroutine(_playerAttackAnimation.ExecuteCoroutine());

						// The opponent's action here is the one left from its previous half-turn.
						if (OpponentTurnData.Action == BattleAction.Defend)
						{
							yield return StartCoroutine(_opponentDefenseJudgmentClock.ExecuteCoroutine());
						}
						yield return StartCoroutine(_playerAttackDiceThrow.ExecuteCoroutine());
						yield return StartCoroutine(_playerAttackDiceThrowResults.ExecuteCoroutine());
						yield return StartCoroutine(_playerAttackJudgmentClock.ExecuteCoroutine());
						yield return StartCoroutine(_playerAttackSummary.ExecuteCoroutine());
						yield return StartCoroutine(_playerAttack.ExecuteCoroutine());
					}
					else if (PlayerTurnData.Action == BattleAction.Defend)
					{
						yield return StartCoroutine(_playerDefenseAnimation.ExecuteCoroutine());
					}
					else
					{
						throw new Exception("Invalid Player Action");
					}
				}
				dontSkipPlayerTurn = true;
				
				// Lets a player attack finish the battle before the opponent acts; breaking here
				// also skips the turn-end state.
				if (HasBattleEnded()) break;
				
				OnBeginNewOpponentTurn();

				yield return StartCoroutine(_opponentTurnBegin.ExecuteCoroutine());
				while (OpponentTurnData.Action == BattleAction.Undefined)
				{
					yield return StartCoroutine(_opponentSelectAction.ExecuteCoroutine());
					if (OpponentTurnData.Action == BattleAction.Shop)
					{
						yield return StartCoroutine(_opponentShoping.ExecuteCoroutine());
						OpponentTurnData.Action = BattleAction.Undefined;
					}
				}
				if (OpponentTurnData.Action == BattleAction.Attack)
				{
					yield return StartCoroutine(_opponentAttackAnimation.ExecuteCoroutine());

					if (PlayerTurnData.Action == BattleAction.Defend)
					{
						yield return StartCoroutine(_playerDefenseJudgmentClock.ExecuteCoroutine());
					}
					yield return StartCoroutine(_opponentAttackDiceThrow.ExecuteCoroutine());
					yield return StartCoroutine(_opponentAttackDiceThrowResults.ExecuteCoroutine());
					yield return StartCoroutine(_opponentAttackJudgmentClock.ExecuteCoroutine());
					yield return StartCoroutine(_opponentAttackSummary.ExecuteCoroutine());
					yield return StartCoroutine(_opponentAttack.ExecuteCoroutine());
				}
				else if (OpponentTurnData.Action == BattleAction.Defend)
				{
					yield return StartCoroutine(_opponentDefenseAnimation.ExecuteCoroutine());
				}
				else
				{
					throw new Exception("Invalid Opponent Action");
				}
				yield return StartCoroutine(_turnEnds.ExecuteCoroutine());
			}
			// Reached when HasBattleEnded is true. The player wins whenever their life is above
			// zero, which means the opponent crossed its threshold.
			if (PlayerTurnData.Life > 0f)
			{
				yield return StartCoroutine(_playerWin.ExecuteCoroutine());
				EndBattle(true);
			}
			else
			{
				yield return StartCoroutine(_opponentWin.ExecuteCoroutine());
				EndBattle(false);
			}
		}

		/// <summary>
		/// Re-enables autosave and logs the summary before navigating. A won battle with
		/// ContinueWidth passes both turn data and the turn number into the next BattleScreen,
		/// going through ComicScreen when BeforeCutsceneId is set. Otherwise the win shows the
		/// summary screen, optionally after the AfterCutsceneId cutscene. A loss saves progress as
		/// Fail and opens VideoAdScreen.
		/// </summary>
		private void EndBattle(bool playerWon)
		{
            GameManager.Instance.AutoSaveEnabled = true;
			Summary.BattleEnd(playerWon);

			LogManager.Instance.SendBattleSummaryLog(Summary);

		    if (playerWon)
		    {
				if (_battle.ContinueWidth != null)
				{
					BattleContext context = new BattleContext()
					{
						Battle = _battle.ContinueWidth,
						OpponentTurnData = OpponentTurnData,
						PlayerTurnData = PlayerTurnData,
						TurnNumber = _turnNumber
					};

					if(String.IsNullOrEmpty(context.Battle.BeforeCutsceneId))
					{
						ScreensManager.Instance.NavigateTo(typeof(BattleScreen), context);
						return;
					}

					CutsceneContext cutsceneContext = new CutsceneContext()
						{
							ContinueWidthBattleContext = context
						};

					ScreensManager.Instance.NavigateTo(typeof(ComicScreen), cutsceneContext);
				}
				else
				{
					// Cash comes from the player's BonusCash and experience from the opponent.
					BattleSummaryScreenContext context = new BattleSummaryScreenContext()
					{
						Cash = PlayerTurnData.BonusCash,
						CashMultiplied = false,
						Experience = _opponent.ExperiencePoints,
						Battle = _battle,
						Status = BattleStatus.Done
					};

					if(String.IsNullOrEmpty(_battle.AfterCutsceneId))
					{
						ScreensManager.Instance.NavigateTo(typeof(BattleSummaryScreen), context);
					}
					else
					{
						CutsceneContext cutsceneContext = new CutsceneContext()
							{
								ContinueWithBattleSummaryContext = context
							};

						ScreensManager.Instance.NavigateTo(typeof(ComicScreen), cutsceneContext);
					}
				}
			}
			else
			{
				GameManager.Instance.UpdateProgressAndSave(_battle, BattleStatus.Fail);
				ScreensManager.Instance.NavigateTo(typeof(VideoAdScreen), null);
			}
		}

		/// <summary>
		/// The opponent loses at a fraction of its maximum life: with Statistics.Life 200 and
		/// WinCondition 0.25, the battle ends once its life is 50 or less. A WinCondition of 0
		/// requires life at or below zero.
		/// </summary>
		private bool HasBattleEnded()
		{
			return PlayerTurnData.Life <= 0 || OpponentTurnData.Life <= (OpponentTurnData.Statistics.Life * _battle.WinCondition);
		}

		public void ActivatePotionOnPlayer()
		{
			PotionHandler(PlayerTurnData);
		}

		public void ActivateShieldOnPlayer()
		{
			ShieldHandler(PlayerTurnData);
		}

		public void ActivatePotionOnOpponent()
		{
			PotionHandler(OpponentTurnData);
		}

		public void ActivateShieldOnOpponent()
		{
			ShieldHandler(OpponentTurnData);
		}

		/// <summary>
		/// Requires a stored special attack, positive damage accumulated this turn and an enabled
		/// opponent defense target. Damage is CumulateDamage times SpecialAttackDamage, for example
		/// 30 × 1.5 = 45. Clearing CumulateDamage afterwards stops a second use in the same turn
		/// from dealing damage. Life is not clamped, and the end check happens in BattleCoroutine.
		/// </summary>
		public void ActivateSpecialAttack()
		{
			if (PlayerTurnData.NumberOfSpecialAttacks > 0 && PlayerTurnData.CumulateDamage > 0f && OpponentBehaviour.Defense.Target.IsEnabled)
			{
                SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerSuperAttackUse();
				PlayerTurnData.NumberOfSpecialAttacks--;
				OpponentTurnData.Life -= PlayerTurnData.CumulateDamage * PlayerTurnData.Statistics.SpecialAttackDamage;
				SingleSceneSingleton<BattleFxManager>.Instance.OnSuperAttack();
				OpponentBehaviour.PlayOnSuperCriticHit();
				PlayerTurnData.CumulateDamage = 0f;
				SMS.SendMessage(MessageType.OpponentLifesNumberChanged);
				SMS.SendMessage(MessageType.SpecialAttacksNumberChanged);
			}
		}

		/// <summary>
		/// Queues healing in LifeToHeal instead of changing Life, and HandleHealing applies it over
		/// time. Each potion adds PotionHealingAmount times maximum life, for example 0.3 × 100 =
		/// 30, and several potions stack.
		/// </summary>
		private void PotionHandler(CharacterTurnData turnData)
		{
			if (turnData.NumberOfPotions > 0)
			{
                if(turnData.IsPlayer)
                {
                    SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerPotionUse();
                }
                else
                {
                    SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentPotionUse();
                }
				turnData.NumberOfPotions--;
				SMS.SendMessage(MessageType.PotionsNumberChanged);
				SingleSceneSingleton<BattleFxManager>.Instance.OnHeal();
				turnData.LifeToHeal += turnData.Statistics.PotionHealingAmount * turnData.Statistics.Life;
			}
		}

		/// <summary>
		/// The count drops and the message is sent right away, while the shield itself runs as a
		/// separate coroutine.
		/// </summary>
		private void ShieldHandler(CharacterTurnData turnData)
		{
			if (turnData.NumberOfShields > 0)
			{
				turnData.NumberOfShields--;
				SMS.SendMessage(MessageType.ShieldsNumberChanged);
				StartCoroutine(ActivateShield(turnData.IsPlayer));
			}
		}

		/// <summary>
		/// The shield lasts until ShieldDuration seconds of frame time have passed or _turnNumber
		/// changes, whichever comes first. Because the turn number rises only when BattleCoroutine
		/// starts a new round, a shield never outlives its round.
		/// </summary>
		private IEnumerator ActivateShield(bool isPlayer)
		{
			CharacterTurnData turnData = isPlayer ? PlayerTurnData : OpponentTurnData;
			AvatarBaseBehaviour behaviour = isPlayer ? (AvatarBaseBehaviour)PlayerBehaviour : OpponentBehaviour;
			turnData.ShieldIsActive = true;
			behaviour.Shield.Show();
			int currentTurnNumber = _turnNumber;
			float elapsedTime = 0f;
			while(elapsedTime < turnData.Statistics.ShieldDuration && currentTurnNumber == _turnNumber)
			{
				elapsedTime += Time.deltaTime;
				yield return null;
			}
			behaviour.Shield.Hide();
			turnData.ShieldIsActive = false;
		}

		/// <summary>
		/// Turn data is null until InitializeAndStartBattle runs, so HandleHealing checks for null.
		/// </summary>
		private void HealingUpdate()
		{
			HandleHealing(PlayerTurnData);
			HandleHealing(OpponentTurnData);
		}

		/// <summary>
		/// Each frame adds deltaTime × PotionHealingSpeed × maximum life, capped at the amount
		/// still queued. With max 100, speed 0.5 and a 0.02 s frame, that is 1 point per frame, so
		/// 30 queued points take about 30 frames. A character at zero life keeps its queue but does
		/// not heal. Reaching maximum life discards whatever remains queued.
		/// </summary>
		private void HandleHealing(CharacterTurnData turnData)
		{
			if (turnData == null)
				return;
			if (turnData.LifeToHeal <= 0f)
				return;
			if (turnData.Life <= 0f)
				return;
			float life = Mathf.Min(Time.deltaTime * turnData.Statistics.PotionHealingSpeed * turnData.Statistics.Life, turnData.LifeToHeal);
			turnData.LifeToHeal -= life;
			turnData.Life += life;
			if (turnData.Life > turnData.Statistics.Life)
			{
				turnData.Life = turnData.Statistics.Life;
				turnData.LifeToHeal = 0f;
			}
			if (turnData.IsPlayer)
			{
				SMS.SendMessage(MessageType.PlayerLifesNumberChanged);
			}
			else
			{
				SMS.SendMessage(MessageType.OpponentLifesNumberChanged);
			}
		}
	}
}
