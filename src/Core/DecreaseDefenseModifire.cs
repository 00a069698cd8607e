/*
 * Lowers the defense chance in turn data multiplicatively by (1 - value). The level sets both the
 * value and how many of the owner's turns the effect lasts.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class DecreaseDefenseModifire : ModifireBase, ITurnDataModifire
    {
        public DecreaseDefenseModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetDecreaseDefenseModifireDuration(level);
        }

        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            data.Statistics.DefenseChance *= (1 - GameManager.Instance.GetDecreaseDefenseModifireValue(Level));
        }
    }
}
