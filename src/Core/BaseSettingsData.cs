/*
 * Game-wide settings held as plain data: the player's base CharacterData plus single numbers for
 * the judgment clock, dice box price, cash, diamonds and initiative.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class BaseSettingsData
    {
        public CharacterData PlayerBaseStatistics;
        public int JudgmentClockBonusValue;
        public float JudgmentClockHandBaseSpeed;
        public float DiceBoxPriceModifire;
        public float GetMoreCashModifireValue;
        public float OpponentChanceToGetDiamondsModifire;
        public float InitiativeRandomnesValue;
    }
}
