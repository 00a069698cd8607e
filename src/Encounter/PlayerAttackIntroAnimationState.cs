using System.Collections;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    /// <summary>
    /// Fills the timer from 0 to the player's total attack time over DURATION seconds, then logs
    /// the reached value.
    /// </summary>
    public class PlayerAttackIntroAnimationState : IBattleState
    {
        private const float DURATION = 1f;

        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            var timer = battle.Timer as TimerElement;

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerStatusBar.Show();
            battle.PlayerStatus.Show();
            battle.PlayerBehaviour.Show();

            battle.PlayerBehaviour.PlayChargingEnergy();
            (battle.DiceThrowResults as ShowDiceThrowResults).Show(battle.PlayerTurnData.DiceThrowResults, true);
            timer.Show();

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            // The aura sound starts together with the uncover, not after it completes.
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_ENERGY_AURA);

            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            // Unlike the opponent's intro, the total attack time is used here without any
            // rescaling.
            timer.MaxValue = battle.PlayerTurnData.GetTotalAttackTime();

            var time = 0f;
            while (time < DURATION)
            {
                // The state yields before advancing, so the first visible frame shows 0. On the
                // last frame time overshoots DURATION, and Lerp clamps t to 1. For example, time
                // 1.02 yields MaxValue.
                yield return null;
                time += Time.deltaTime;

                timer.Value = Mathf.Lerp(0, timer.MaxValue, time / DURATION);
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            // Because of that clamp, the logged value equals MaxValue.
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerAttackAction(timer.Value);

            battle.DiceThrowResults.Hide();
            battle.PlayerBehaviour.StopChargingEnergy();

            battle.PlayerBehaviour.Hide();
            battle.PlayerStatus.Hide();
            battle.PlayerStatusBar.Hide();
            timer.Hide();
        }
    }
}
