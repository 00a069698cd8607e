/*
 * Shows the charge-up before the opponent attacks. It prepares the attack and displays the status
 * widgets, the opponent charging energy and its dice results. It then fills the timer bar from
 * zero to the attack time over two seconds. After the cover it logs the final timer value to the
 * summary and hides everything it showed except the two powerup panels.
 */
using System.Collections;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttackIntroAnimationState : IBattleState
    {
        private const float DURATION = 2f;

        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            var timer = battle.Timer as TimerElement;

            battle.OpponentBehaviour.PrepareAttack();

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerStatusBar.Show();
            battle.OpponentStatus.Show();
            battle.OpponentBehaviour.Show();
            battle.OpponentBehaviour.PlayChargingEnergy();
            (battle.DiceThrowResults as ShowDiceThrowResults).Show(battle.OpponentTurnData.DiceThrowResults, false);
            timer.Show();

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            // MaxValue is the opponent's total attack time passed through its attack's
            // AttackTimeModificator. It is set only after the uncover completes.
            timer.MaxValue = battle.OpponentBehaviour.Attack.AttackTimeModificator(battle.OpponentTurnData.GetTotalAttackTime());

            var time = 0f;
            while (time < DURATION)
            {
                yield return null;
                time += Time.deltaTime;

                // On the last frame time/DURATION can exceed 1, but Mathf.Lerp clamps t, so Value
                // ends exactly at MaxValue. For example, with MaxValue 30, Value is 15 at one
                // second.
                timer.Value = Mathf.Lerp(0, timer.MaxValue, time / DURATION);
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentAttackAction(timer.Value);

            battle.DiceThrowResults.Hide();
            battle.PlayerStatusBar.Hide();
            battle.OpponentStatus.Hide();
            battle.OpponentBehaviour.Hide();
            battle.OpponentBehaviour.StopChargingEnergy();
            timer.Hide();
        }
    }
}
