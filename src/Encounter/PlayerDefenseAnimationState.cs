/*
 * Plays the player's defense sequence as a coroutine. It shows the player and both powerup panels,
 * starts the battle intro, uncovers the screen, shows the Defend banner with its sound, then
 * covers the screen and logs the defense. Each step waits on a transition phase or a completion
 * callback before the next step starts.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerDefenseAnimationState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            battle.PlayerBehaviour.Show(null);
            battle.PlayerStatusPowerups.Show(null);
            battle.OpponentStatusPowerups.Show(null);
            battle.PlayerBehaviour.PlayBattleIntro();

            Singleton<ScreenTransitionManager>.Instance.Uncover(null);
            // The Defend banner waits until the uncover transition has fully finished.
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
                yield return null;

            bool done = false;
            // The callback only sets a flag. The loop below polls that flag each frame.
            battle.PlayerTurnActionInfo.ShowAndAnimate(BattleAction.Defend, () => done = true);
            // The sound starts together with the banner animation, not after it.
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_DEFEENSE_MESSAGE);
            while (!done)
                yield return null;

            Singleton<ScreenTransitionManager>.Instance.Cover(null);
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
                yield return null;

            // The defense is logged and the player hidden only once the screen is fully covered.
            SingleSceneSingleton<BattleManager>.Instance.Summary.LogPlayerDefenseAction();
            battle.PlayerBehaviour.Hide(null);
        }
    }
}
