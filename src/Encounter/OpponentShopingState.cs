/*
 * Shows the opponent charging energy beside the status widgets and uncovers the screen. It then
 * shows the TAP_THEM_ALL message, broadcasts ModifiresListChanged, and waits for the message
 * callback before covering. After the cover it stops the charging effect and hides the opponent
 * and the status bar; the powerup panels stay visible.
 */
using System.Collections;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Encounter
{
    public class OpponentShopingState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerStatusPowerups.Show();
            battle.OpponentStatusPowerups.Show();
            battle.PlayerStatusBar.Show();
            battle.OpponentBehaviour.Show();

            battle.OpponentBehaviour.PlayChargingEnergy();

            Singleton<ScreenTransitionManager>.Instance.Uncover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Uncovered)
            {
                yield return null;
            }

            bool infoDone = false;
            battle.BattleInfo.ShowMessage(LocalizationManager.GetLocalizedString("TAP_THEM_ALL"), () =>
            {
                infoDone = true;
            });

            // The broadcast goes out right after the message starts, not after it finishes, so
            // listeners react while the message is still on screen.
            SimpleMessageSystem.SMS.SendMessage(SimpleMessageSystem.MessageType.ModifiresListChanged);

            while (!infoDone)
            {
                yield return null;
            }

            Singleton<ScreenTransitionManager>.Instance.Cover();
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
            {
                yield return null;
            }

            battle.OpponentBehaviour.StopChargingEnergy();
            battle.OpponentBehaviour.Hide();
            battle.PlayerStatusBar.Hide();
        }
    }
}
