/*
 * A battle button that is tappable, with a full fill, while the player has special attacks left,
 * and empty otherwise. A click calls BattleManager.ActivateSpecialAttack and refreshes at once.
 */
namespace RallaLia.DiceBreaker.Visual
{
    public class SpecialAttackActivatorButton : ActivatorButton
    {
        protected override void Refresh(SimpleMessageSystem.Message m)
        {
            BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;
            Button.interactable = battle.PlayerTurnData.NumberOfSpecialAttacks > 0;
            // The fill is either full or empty, never in between.
            Progress.fillAmount = Button.interactable ? 1.0f : 0.0f;
        }

        protected override void OnButtonClick()
        {
            SingleSceneSingleton<BattleManager>.Instance.ActivateSpecialAttack();
            Refresh(null);
        }
    }
}
