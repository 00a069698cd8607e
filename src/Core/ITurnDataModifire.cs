/*
 * Lets an implementer alter a character's turn data and tells it whether the player's turn is
 * running.
 */
namespace RallaLia.DiceBreaker.Core
{
    public interface ITurnDataModifire
    {
        void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn);
    }
}
