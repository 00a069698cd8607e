/*
 * Groups the battle being fought with both sides' turn state and the turn count.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class BattleContext
    {
        public Battle Battle;
        public CharacterTurnData PlayerTurnData, OpponentTurnData;
        public int TurnNumber;
    }
}
