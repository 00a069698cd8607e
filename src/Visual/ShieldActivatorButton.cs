/*
 * Shield button with a cooldown. Refresh enables it only when the player has shields and no
 * Harmonizer modifier; otherwise it disables the button and empties the progress fill. A click
 * acts only when the fill is full: it uses a shield, then refills the progress over ShieldDuration
 * seconds and refreshes.
 */
using RallaLia.DiceBreaker.Core;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class ShieldActivatorButton : ActivatorButton
    {
        protected override void Refresh(SimpleMessageSystem.Message m)
        {
            BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;
            if (battle.PlayerTurnData.NumberOfShields > 0 && !battle.PlayerTurnData.HasModifireOfType<HarmonizerModifire>())
            {
                Button.interactable = true;
            }
            else
            {
                Button.interactable = false;
                Progress.fillAmount = 0.0f;
            }
        }

        protected override void OnButtonClick()
        {
            // A click during the cooldown does nothing, because the fill is still below 1.
            if (Progress.fillAmount >= 1.0f)
            {
                Progress.fillAmount = 0.0f;
                SingleSceneSingleton<BattleManager>.Instance.ActivateShieldOnPlayer();

                StartCoroutine(DelayActivation());
            }
        }

        private IEnumerator DelayActivation()
        {
            BattleManager battle = SingleSceneSingleton<BattleManager>.Instance;

            float originalDuration = battle.PlayerTurnData.Statistics.ShieldDuration;
            float duration = originalDuration;

            yield return null;

            // With a ShieldDuration of 4 seconds, the fill reaches 0.25 after 1 second. Running
            // out of shields ends the loop early. The fill is then set to 1, but Refresh empties
            // it again because no shields remain. A duration of 0 skips the loop entirely.
            while (duration > 0.0f && battle.PlayerTurnData.NumberOfShields > 0)
            {
                duration -= Time.deltaTime;

                Progress.fillAmount = Mathf.Max(1.0f - (duration / originalDuration), 0.0f);

                yield return null;
            }

            Progress.fillAmount = 1.0f;

            Refresh(null);
        }
    }
}
