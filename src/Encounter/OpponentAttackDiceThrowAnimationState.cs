/*
 * Plays the opponent's dice throw animation and sound, then uncovers the screen. Once the screen
 * is fully uncovered it holds for a tenth of a second, then covers again and hides the animation.
 */
using System.Collections;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentAttackDiceThrowAnimationState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.OpponentDiceThrowAnimation.Show();
            Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_DICE_THROW);

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            // WaitForSeconds uses scaled time, so the pause stretches if Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(0.1f);

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            battle.OpponentDiceThrowAnimation.Hide();
        }
    }
}
