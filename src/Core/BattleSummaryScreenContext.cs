/*
 * Carries a finished battle's status, experience and cash reward to the summary screen, plus
 * whether the cash was multiplied.
 */
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Core
{
    public class BattleSummaryScreenContext
    {
        public BattleStatus Status;
        public Battle Battle;
        public long Experience;
        public int Cash;
        public bool CashMultiplied;
    }
}
