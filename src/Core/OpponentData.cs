/*
 * One opponent's id, statistics, experience value, clock hand speed and stored equipment records.
 */
using RallaLia.DiceBreaker.Core.Presistance;

namespace RallaLia.DiceBreaker.Core
{
    public class OpponentData
    {
        public string Id;
        public CharacterData Statistics;
        public long ExperiencePoints;
        public float ClockHandSpeed;
        public PresistantItemData[] Equipment;
    }
}
