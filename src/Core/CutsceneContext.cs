/*
 * Bundles a battle context and a battle summary context for the cutscene screen to pass on.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class CutsceneContext
    {
        public BattleContext ContinueWidthBattleContext;
        public BattleSummaryScreenContext ContinueWithBattleSummaryContext;
    }
}
