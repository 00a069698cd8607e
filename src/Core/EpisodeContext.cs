/*
 * Pairs an episode with availability flags fixed at construction and computes its completion from
 * battle statuses on each read.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class EpisodeContext
    {
        public EpisodeContext(Episode episode, bool isAvailable, bool isNext)
        {
            this.Episode = episode;
            this.IsAvailable = isAvailable;
            this.IsNext = isNext;
        }

        public Episode Episode { get; private set; }
        public float Progresses
        {
            get
            {
                float val = 0;
                for (int i = 0; i < Episode.Battles.Length; i++)
                {
                    if (Episode.Battles[i].Status == BattleStatus.Done)
                    {
                        val++;
                    }
                }
                // Counts battles whose status, following any continuation chain, is Done: 2 of 5
                // gives 0.4, and an episode with no battles gives NaN from 0/0.
                return val / Episode.Battles.Length;
            }
        }

        public bool IsAvailable { get; private set; }
        public bool IsNext { get; private set; }
    }
}
