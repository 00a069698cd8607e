/*
 * Adds a level-dependent amount to the critical damage chance. Unlike the damage and defense
 * modifiers, this is additive, so the bonus does not depend on the current chance.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class IncreaseCriticalDamageChanceModifire : ModifireBase, ITurnDataModifire
    {
        public IncreaseCriticalDamageChanceModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetIncreaseCriticalDamageChanceModifireDuration(level);
        }

        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            data.Statistics.CriticalDamageChance += GameManager.Instance.GetIncreaseCriticalDamageChanceModifireValue(Level);
        }
    }
}
