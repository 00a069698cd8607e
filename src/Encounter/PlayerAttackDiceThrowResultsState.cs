/*
 * Lets the player review a fresh dice roll and choose desired values for some dice. Each run rolls
 * the dice, computes how many may be changed, and shows the results and controls; it then waits
 * until the Go button sets _isDone. Clicking a die opens the desired-value picker, and picking a
 * value refreshes the counter and the predicted time. The handlers are wired on the first run
 * only.
 */
using System.Collections;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerAttackDiceThrowResultsState : IBattleState
    {
        private int _maxToRedraw;
        /// <summary>
        /// Reset at the start of each run and set by the Go button; the wait loop ends when it
        /// becomes true.
        /// </summary>
        private bool _isDone;
        private bool _isInitialized;

        /// <summary>
        /// Calling this again would add the Go and desired-value handlers a second time.
        /// </summary>
        public void Initialize()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            (battle.DiceThrowResultsControls as DiceThrowResultsUi).GoButton.onClick.AddListener(OnGoButtonClick);
            (battle.DiceDesiredValue as DiceDesiredValue).OnSelected += OnDesiredValueSelected;

            var diceThrowResults = battle.PlayerDiceThrowResults as DiceThrowResults;
            for (int i = 0; i < diceThrowResults.DiceWidgets.Length; ++i)
            {
                diceThrowResults.DiceWidgets[i].OnClick = OnDiceClick;
            }

            _isInitialized = true;
        }

        private void OnGoButtonClick()
        {
            SoundManager.PlayButtonClick();
            _isDone = true;
        }

        private void OnDesiredValueSelected(DiceRoll obj)
        {
            UpdateUI();
        }

        void OnDiceClick(DiceRoll d)
        {
            // A die opens the picker if fewer than _maxToRedraw dice are marked, or if this die is
            // already marked so it can be changed back. For example, with a max of 2 and two dice
            // marked, only those two respond.
            var toRollCount = CountRedrawed();
            if (toRollCount < _maxToRedraw || d.Value != d.DesiredValue)
            {
                var diceDesiredValue = (SingleSceneSingleton<BattleManager>.Instance.DiceDesiredValue as DiceDesiredValue);
                SoundManager.PlayButtonClick();
                diceDesiredValue.Show(d);
            }
        }

        /// <summary>
        /// A die counts as marked when its desired value differs from its rolled value.
        /// </summary>
        int CountRedrawed()
        {
            var sum = 0;
            foreach (var d in SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.DiceThrowResults)
            {
                sum += d.Value != d.DesiredValue ? 1 : 0;
            }

            return sum;
        }

        private void UpdateUI()
        {
            var ui = SingleSceneSingleton<BattleManager>.Instance.DiceThrowResultsControls as DiceThrowResultsUi;
            ui.ToRollText.text = string.Concat(CountRedrawed(), " / ", _maxToRedraw);
            // The predicted attack time is divided by 10 before formatting, so 45 shows as 4.5 in
            // TIME_FORMAT.
            ui.TotalTimeText.text = string.Format(LocalizationManager.GetLocalizedString("TIME_FORMAT"), SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.GetPredictedAttackTime() / 10f);
        }

        public IEnumerator ExecuteCoroutine()
        {
            if (!_isInitialized)
            {
                Initialize();
            }

            _isDone = false;
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerStatusBar.Show();
            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerTurnData.RollDices();
            _maxToRedraw = DiceBreakerRules.MaxDicesToRedraw(battle.PlayerTurnData.DiceThrowResults);
            (battle.PlayerDiceThrowResults as DiceThrowResults).Show(battle.PlayerTurnData.DiceThrowResults);
            battle.DiceThrowResultsControls.Show();

            UpdateUI();

            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_DICE_FALL);

            // The uncover is not awaited here; the Go button alone ends the wait, even during the
            // transition.
            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (!_isDone)
            {
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            battle.PlayerStatusBar.Hide();
            battle.PlayerDiceThrowResults.Hide();
            battle.DiceThrowResultsControls.Hide();
        }
    }
}
