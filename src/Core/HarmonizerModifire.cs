/*
 * When created, it logs a harmonizer use for the player or the opponent in the battle summary.
 * When applied, it wipes every other modifier from the turn data, leaving only itself, then
 * announces the changed list and notifies the battle manager.
 */
using UnityEngine;
using SimpleMessageSystem;

namespace RallaLia.DiceBreaker.Core
{
    public class HarmonizerModifire : ModifireBase, ITurnDataModifire
    {
        public HarmonizerModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetHarmonizerModifireDuration(level);

            if (isPlayer)
                BattleManager.Instance.Summary.LogPlayerHarmonizerUse();
            else
                BattleManager.Instance.Summary.LogOpponentHarmonizerUse();
        }


        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            // Clearing before adding back this instance keeps it in the list while dropping all
            // others, including ones already applied earlier.
            data.Modifires.Clear();
            data.Modifires.Add(this);

            SMS.SendMessage(MessageType.ModifiresListChanged);

            BattleManager.Instance.HarmonizerUsed();
        }
    }
}
