/*
 * Lets an implementer alter the JudgmentClockData object passed to it.
 */
namespace RallaLia.DiceBreaker.Core
{
    public interface IJudgmentClockDataModifire
    {
        void ApplyOnJudgmentClockData(JudgmentClockData data);
    }
}
