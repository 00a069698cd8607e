using System;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class BattleTests
    {
        // The first battle from the battle list, the first tutorial already offered.
        private static Player StartFirstBattle()
        {
            Player player = TestGame.StartLocal();
            // The flag is set before the first tap, so every screen reached afterwards already
            // finds it true.
            GameManager.Instance.Variables.SetBool("tutorial_1", true);
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");
            return player;
        }

        // The first battle played as a player does: attack, throw, tap the opponent and the judgment clock, turn after turn.
        [Fact]
        public void TheFirstBattleIsWonAndPaid()
        {
            Player player = StartFirstBattle();
            // Entering the battle must remove the default banner; the expected text is the line
            // Admob.removeBanner logs for that banner name.
            Assert.Contains("Admob: banner 'defaultBanner' removed", TestGame.Printed(() => TestGame.Tap("Battle1")));

            // At most 3000 rounds of 0.1 s of game time, so a battle that never ends fails the
            // asserts instead of hanging; the loop stops as soon as a tap on ContinueButton
            // succeeds.
            for (int i = 0; i < 3000 && !Pointer.Tap("ContinueButton"); i++)
            {
                // All four taps are tried every round, in the order of a turn, so the loop needs
                // no knowledge of which step the battle is waiting for.
                Pointer.Tap("BtnAttackAction");
                Pointer.Tap("GoButton");
                Pointer.Tap("Target");
                Pointer.Tap("JudgmentClock");
                Engine.Run(0.1f);
            }
            // Game time passes after Continue, before the status and the save are read.
            Engine.Run(3f);

            Assert.Equal(BattleStatus.Done, TestGame.FirstBattle().Status);
            Assert.True(player.Experience > 0);
            Assert.Equal(BattleStatus.Done, TestGame.Save().Statuses[0][0][0]);
            // The saved cash must match the live player's cash, so the reward reached the save and
            // not only memory.
            Assert.Equal(player.Cash, TestGame.Save().PlayerData.Cash);
        }

        // The player, at the end of his strength, only defends: the opponent wins.
        [Fact]
        public void ALostBattleShowsAnAdAndCountsAsFailed()
        {
            Player player = StartFirstBattle();
            TestGame.Tap("Battle1");
            // Life can be set only once the battle manager exists and holds the player's turn
            // data.
            TestGame.PlayUntil(null, () => BattleManager.Instance && BattleManager.Instance.PlayerTurnData != null);
            BattleManager.Instance.PlayerTurnData.Life = 1;
            string printed = TestGame.Printed(() =>
            {
                // The player only defends until the battle records Fail; the three seconds that
                // follow let the loss screens finish while output is still being captured.
                TestGame.PlayUntil("BtnDefendAction", () => TestGame.FirstBattle().Status == BattleStatus.Fail);
                Engine.Run(3f);
            });

            // The Admob stub logs an interstitial only when one was loaded beforehand, so this
            // also shows that the game loaded it before the loss.
            Assert.Contains("Admob: interstitial", printed);
            Assert.Contains("Button Battle1", Pointer.PrintScreen());
            // A lost battle pays nothing: cash and experience stay at 0.
            Assert.Equal(0, player.Cash);
            Assert.Equal(0, player.Experience);
        }

        // A won battle's summary: the reward video, then Robotto multiplies the cash, which Continue pays once.
        [Fact]
        public void RobottoMultipliesTheCashOfAWonBattle()
        {
            Player player = TestGame.StartLocal();
            // The summary screen is opened directly with a made-up won battle worth 40 cash,
            // without the battle being played.
            ScreensManager.Instance.NavigateTo(typeof(BattleSummaryScreen), new BattleSummaryScreenContext
            {
                Battle = TestGame.FirstBattle(), Status = BattleStatus.Done, Cash = 40, Experience = 25
            });
            Engine.Run(3f);
            TestGame.Tap("MoreCashButton");
            // Taps HitTarget until the Continue button is on screen.
            TestGame.PlayUntil("HitTarget", () => Pointer.PrintScreen().Contains("ContinueButton"));

            int cash = int.Parse(TestGame.Label("CashLabel"));
            Assert.True(cash > 40);
            // The bonus can be taken only once: its button is gone.
            Assert.DoesNotContain("MoreCashButton", Pointer.PrintScreen());
            TestGame.Tap("ContinueButton");
            // Continue pays exactly the shown amount, both to the live player and to the save.
            Assert.Equal(cash, player.Cash);
            Assert.Equal(cash, TestGame.Save().PlayerData.Cash);
        }

        // Back on the battle list after the first won battle: a potion die, then the second tutorial.
        [Fact]
        public void TheFirstWonBattleBringsAGift()
        {
            Player player = TestGame.StartLocal();
            // The first battle is marked as won directly, before the battle list is opened.
            GameManager.Instance.UpdateProgressAndSave(TestGame.FirstBattle(), BattleStatus.Done);
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");
            Assert.Contains("Button YesButton", Pointer.PrintScreen());

            TestGame.Tap("YesButton");
            // The gift lands in the first non-empty bag slot as a potion die, and its name is
            // recorded in the game variables.
            Assert.Equal(ItemType.add_potion, Array.Find(player.Bag, item => item != null).Type);
            Assert.True(GameManager.Instance.Variables.GetBool(GiftAfterFirstBattle.GIFT_NAME));
            Assert.Contains("Text MessageText: A gift! Every die you get goes into your bag.", Pointer.PrintScreen());
        }
    }
}
