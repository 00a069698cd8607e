/*
 * Presents the player's action choice and waits for it. It resets the chosen action, shows the
 * opponent, the three action buttons and the status panels, uncovers the screen and broadcasts a
 * modifiers-changed message. It then polls until other code sets PlayerTurnData.Action, and
 * finally covers the screen and hides what it showed, except the two powerup panels.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using UnityEngine;
using SimpleMessageSystem;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerSelectActionState : IBattleState
    {
        public IEnumerator ExecuteCoroutine()
        {
            var battle = SingleSceneSingleton<BattleManager>.Instance;
            // Resetting the action is required. Without it, the previous turn's choice would end
            // the wait loop at once.
            battle.PlayerTurnData.Action = BattleAction.Undefined;
            battle.OpponentBehaviour.Show(null);

            battle.BtnAttackAction.Show(null);
            battle.BtnDefendAction.Show(null);
            battle.BtnShopAction.Show(null);
            battle.PlayerStatus.Show(null);
            battle.PlayerStatusBar.Show(null);
            battle.PlayerStatusPowerups.Show(null);
            battle.OpponentStatusPowerups.Show(null);
            battle.OpponentStatus.Show(null);

            Singleton<ScreenTransitionManager>.Instance.Uncover(null);
            // The message is sent right after the uncover starts, without waiting for the
            // transition to finish.
            SMS.SendMessage(MessageType.ModifiresListChanged);

            // Nothing in this coroutine sets Action. The loop ends only when something outside,
            // such as an action button, assigns a value other than Undefined.
            while (battle.PlayerTurnData.Action == BattleAction.Undefined)
                yield return null;

            Singleton<ScreenTransitionManager>.Instance.Cover(null);
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
                yield return null;

            battle.OpponentBehaviour.Hide(null);
            battle.BtnAttackAction.Hide(null);
            battle.BtnDefendAction.Hide(null);
            battle.BtnShopAction.Hide(null);
            battle.PlayerStatus.Hide(null);
            battle.PlayerStatusBar.Hide(null);
            battle.OpponentStatus.Hide(null);
        }
    }
}
