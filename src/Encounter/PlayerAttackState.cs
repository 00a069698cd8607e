/*
 * Runs the interactive phase of the player's attack by playing the opponent's defense. It shows
 * the status widgets, the opponent and the timer, then sets up the defense and plays it until the
 * completion callback fires. The special attack button appears only while the player holds at
 * least one. After the cover, the defense is cleaned up, the opponent status is moved back, and
 * the shown widgets except the powerup panels are hidden.
 */
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerAttackState : IBattleState
    {
        /// <summary>
        /// Saved each run just before the opponent status is moved onto the player status position.
        /// </summary>
        Vector3 _originalOpponentStatusPosition;

        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerStatusBar.Show();
            battle.OpponentBehaviour.Show();
            battle.Timer.Show();
            battle.OpponentStatus.Show();

            {
                _originalOpponentStatusPosition = battle.OpponentStatus.gameObject.transform.position;
                battle.OpponentStatus.gameObject.transform.position = battle.PlayerStatus.gameObject.transform.position;
            }

            battle.OpponentBehaviour.Defense.Setup();
            yield return null;

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            if (battle.PlayerTurnData.NumberOfSpecialAttacks > 0)
            {
                battle.BtnUseSpecialAttack.Show();
            }

            bool done = false;
            battle.OpponentBehaviour.Defense.Play(() =>
            {
                done = true;
            });
            while (!done)
            {
                yield return null;
            }

            battle.BtnUseSpecialAttack.Hide();

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            battle.OpponentBehaviour.Defense.Cleanup();
            // This undoes the move made at the start; without it, the opponent status would stay
            // at the player's position for later states.
            battle.OpponentStatus.gameObject.transform.position = _originalOpponentStatusPosition;
            battle.PlayerStatusBar.Hide();
            battle.OpponentBehaviour.Hide();
            battle.Timer.Hide();
            battle.OpponentStatus.Hide();
        }
    }
}
