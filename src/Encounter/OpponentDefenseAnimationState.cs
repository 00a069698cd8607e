/*
 * Announces the opponent's defense. With the opponent and powerup panels visible, it uncovers the
 * screen, plays the Defend banner and its sound, broadcasts ModifiresListChanged, and waits for
 * the banner callback. After covering, it logs the defense action in the summary and hides the
 * opponent.
 */
using System.Collections;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentDefenseAnimationState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.OpponentBehaviour.Show();

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            // This flag is flipped by the ShowAndAnimate callback. The broadcast and sound below
            // run while the banner is still animating.
            var done = false;

            battle.OpponentTurnActionInfo.ShowAndAnimate(BattleAction.Defend, () =>
            {
                done = true;
            });

            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.ModifiresListChanged);

            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_DEFEENSE_MESSAGE);

            while (!done)
            {
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            // The log is reached only after the whole announcement and cover finish, so a
            // coroutine stopped earlier records nothing.
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogOpponentDefenseAction();

            battle.OpponentBehaviour.Hide();
        }
    }
}
