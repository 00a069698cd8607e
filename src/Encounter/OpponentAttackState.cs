/*
 * Runs the interactive phase of the opponent's attack. It shows the player-side widgets, sets up
 * the opponent's attack, and plays it until the completion callback fires. While the attack plays,
 * the potion and shield buttons appear only if the player holds at least one of each. After the
 * cover, the attack is cleaned up and the shown widgets are hidden, except the powerup panels.
 */
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttackState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerStatusBar.Show();
            battle.PlayerBehaviour.Show();
            battle.Timer.Show();
            battle.PlayerStatus.Show();

            var opponentAttack = battle.OpponentBehaviour.Attack;
            opponentAttack.Setup();
            yield return null;

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            if (battle.PlayerTurnData.NumberOfPotions > 0)
            {
                battle.BtnUsePotion.Show();
            }
            if (battle.PlayerTurnData.NumberOfShields > 0)
            {
                battle.BtnUseShield.Show();
            }

            bool done = false;
            opponentAttack.Play(() =>
            {
                done = true;
            });
            while (!done)
            {
                yield return null;
            }

            // Both buttons are hidden before covering, whether or not they were shown.
            battle.BtnUsePotion.Hide();
            battle.BtnUseShield.Hide();

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            // Cleanup runs only after the cover completes, so the attack's teardown happens off
            // screen.
            opponentAttack.Cleanup();
            battle.Timer.Hide();
            battle.PlayerStatus.Hide();
            battle.PlayerStatusBar.Hide();
            battle.PlayerBehaviour.Hide();
        }
    }
}
