/*
 * Groups episode contexts and summarizes them: progress across every battle they hold,
 * availability taken from the first episode, and whether any episode is marked next.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class EpisodesContainer
    {
        public EpisodesContainer(EpisodeContext[] episodes)
        {
            this.Episodes = episodes;
        }

        public EpisodeContext[] Episodes { get; private set; }

        public float Progresses
        {
            get
            {
                float val = 0;
                float count = 0;
                for (int i = 0; i < Episodes.Length; i++)
                {
                    for (int j = 0; j < Episodes[i].Episode.Battles.Length; j++)
                    {
                        count++;
                        if (Episodes[i].Episode.Battles[j].Status == BattleStatus.Done)
                        {
                            val++;
                        }
                    }
                }
                // Weights by battle count, not by episode: 2 of 2 done plus 0 of 6 gives 2/8 =
                // 0.25 rather than 0.5; with no battles the result is NaN.
                return val / count;
            }
        }
        public bool IsAvailable
        {
            get
            {
                // Only the first episode decides, and an empty array throws
                // IndexOutOfRangeException.
                return Episodes[0].IsAvailable;
            }
        }

        public bool IsNext
        {
            get
            {
                for (int i = 0; i < Episodes.Length; i++)
                {
                    if (Episodes[i].IsNext)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
