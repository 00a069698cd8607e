namespace RallaLia.DiceBreaker.Core
{
    public class PlayerLevelData
    {
        // Experience from which the level starts.
        public long Experience;
    }
}
