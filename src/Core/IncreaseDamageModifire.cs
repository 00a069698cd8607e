/*
 * Boosts turn damage multiplicatively: a value of 0.3 makes 100 damage into 130. The duration and
 * the value both come from GameManager for this level.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class IncreaseDamageModifire : ModifireBase, ITurnDataModifire
    {
        public IncreaseDamageModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetIncreaseDamageModifireDuration(level);
        }

        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            data.Statistics.Damage *= (1 + GameManager.Instance.GetIncreaseDamageModifireValue(Level));
        }
    }
}
