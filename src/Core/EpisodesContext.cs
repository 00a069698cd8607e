/*
 * Carries one difficulty level, fixed at construction, to whatever receives this context.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class EpisodesContext
    {
        public EpisodesContext(DificultyLevel dificulty)
        {
            this.Dificulty = dificulty;
        }

        public DificultyLevel Dificulty { get; private set; }
    }
}
