/*
 * Callbacks for a character's AI at action selection and during its attack or defense, each given
 * both sides' turn data.
 */
namespace RallaLia.DiceBreaker.Core
{
    public interface ICharacterAi
    {
        void OnActionSelection(CharacterTurnData self, CharacterTurnData other);

        void DuringTheAttack(CharacterTurnData self, CharacterTurnData other, float timeLeft);

        void DuringTheDefense(CharacterTurnData self, CharacterTurnData other, float timeLeft);
    }
}
