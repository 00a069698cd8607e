/*
 * Announces the player's attack. It shows the player and the powerup panels, starts the player's
 * battle intro, and uncovers the screen. It then plays the Attack banner with its sound and waits
 * for its callback. After covering it hides the player; unlike the opponent's version, it sends no
 * ModifiresListChanged message.
 */
using System.Collections;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerAttackAnimationState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerBehaviour.Show();

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();

            // The intro starts before the uncover, so it is already running when the screen is
            // revealed.
            battle.PlayerBehaviour.PlayBattleIntro();

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            var done = false;

            battle.PlayerTurnActionInfo.ShowAndAnimate(BattleAction.Attack, () =>
            {
                done = true;
            });

            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_ATTACK_MESSAGE);

            while (!done)
            {
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            battle.PlayerBehaviour.Hide();
        }
    }
}
