/*
 * Shrinks a character's turn damage by a level-dependent fraction. A value of 0.25 turns 100
 * damage into 75, for a duration that GameManager reads from the item level.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class DecreaseDamageModifire : ModifireBase, ITurnDataModifire
    {
        public DecreaseDamageModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetDecreaseDamageModifireDuration(level);
        }

        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            data.Statistics.Damage *= (1 - GameManager.Instance.GetDecreaseDamageModifireValue(Level));
        }
    }
}
