/*
 * Builds a battle character from opponent data, passing the id, statistics and equipment to
 * Character. It also keeps the experience reward and the clock hand speed.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class Opponent : Character
    {
        #region PROPERTIES
        
        public long ExperiencePoints;
        public float JudgmentClockHandSpeed;

		#endregion

		#region CONSTRUCTORS

        public Opponent(OpponentData data, EquipmentItem[] equipment)
            : base(data.Id, data.Statistics, equipment)
        {
            ExperiencePoints = data.ExperiencePoints;
            JudgmentClockHandSpeed = data.ClockHandSpeed;
        }
		
		#endregion
    }
}
