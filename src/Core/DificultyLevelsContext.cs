/*
 * Wraps the episode containers for one difficulty level; the array is stored as passed.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class DificultyLevelsContext
    {
        public DificultyLevelsContext(EpisodesContainer[] episodesContexts)
        {
            this.EpisodesOnLevel = episodesContexts;
        }
        public EpisodesContainer[] EpisodesOnLevel { get; private set; }
    }
}
