/*
 * Carries the episode whose battles the selection screen lists; the episode is fixed at
 * construction.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class BattleSelectionScreenContext
    {
        public BattleSelectionScreenContext(Episode episode)
        {
            this.Episode = episode;
        }
        public Episode Episode { get; private set; }
    }
}
