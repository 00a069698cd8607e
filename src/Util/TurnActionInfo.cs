using System;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Util
{
    // The banner of a turn's action: a battle message with the character's portrait.
    public class TurnActionInfo : BattleInfo
    {
        public Image Portrait;

        public void ShowAndAnimate(BattleAction action, Action callback)
        {
            ShowMessage(LocalizationManager.GetLocalizedString(action.ToString().ToUpper()), callback);
        }
    }
}
