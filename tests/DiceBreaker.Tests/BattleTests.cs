using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class BattleTests
    {
        // The first battle played as a player does: attack, throw, tap the opponent and the judgment clock, turn after turn.
        [Fact]
        public void TheFirstBattleIsWonAndPaid()
        {
            Player player = TestGame.StartLocal();
            GameManager.Instance.Variables.SetBool("tutorial_1", true);
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");
            TestGame.Tap("Battle1");

            for (int i = 0; i < 3000 && !Pointer.Tap("ContinueButton"); i++)
            {
                Pointer.Tap("BtnAttackAction");
                Pointer.Tap("GoButton");
                Pointer.Tap("Target");
                Pointer.Tap("JudgmentClock");
                Engine.Run(0.1f);
            }
            Engine.Run(3f);

            Battle battle = ProgressManager.Instance.Progress.Configuration.Episodes[0][0].Battles[0];
            Assert.Equal(BattleStatus.Done, battle.Status);
            Assert.True(player.Experience > 0);
        }
    }
}
