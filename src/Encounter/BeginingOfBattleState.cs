/*
 * Runs the battle's opening sequence: it uncovers the screen, shows the opponent and plays its
 * battle intro, and waits until that cinematic stops. It then covers the screen and hides the
 * opponent. Every wait polls once per frame, so the caller must keep stepping this coroutine until
 * it ends.
 */
using System.Collections;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class BeginingOfBattleState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            battle.OpponentBehaviour.Show();
            battle.OpponentBehaviour.PlayBattleIntro();

            // Wait a cinematic became playing (while bug haven't fixed)
            yield return null;

            while (battle.OpponentBehaviour.IsPlayingCinematic)
            {
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            // The opponent is hidden only once the cover is complete, so the player does not see
            // it disappear.
            battle.OpponentBehaviour.Hide();
        }
    }
}
