/*
 * Raises the defense chance by (1 + value), so a 0.4 chance with value 0.25 becomes 0.5. The
 * duration is taken from GameManager by level.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class IncreaseDefenseChanceModifire : ModifireBase, ITurnDataModifire
    {
        public IncreaseDefenseChanceModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetIncreaseDefenseChanceModifireDuration(level);
        }

        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            data.Statistics.DefenseChance *= (1 + GameManager.Instance.GetIncreaseDefenseChanceModifireValue(Level));
        }
    }
}
