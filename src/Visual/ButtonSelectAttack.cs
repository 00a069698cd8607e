/*
 * Starts deactivated and, on click, plays the button sound and records Attack as the player's
 * chosen action on the scene's BattleManager.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class ButtonSelectAttack : VisualElement
    {

        public override bool StartAsDeactivated { get { return true; } }

        Button _button;

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();

            // The Button must sit on the same GameObject.
            _button = GetComponent<Button>();

            _button.onClick.AddListener(delegate() {
                SoundManager.PlayButtonClick();
                // Each click overwrites the action, so the last button pressed wins.
                SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.Action = BattleAction.Attack;
            });
        }
    }
}
