/*
 * Runs tutorial scripts through the TutorialScreen and checks when their end callback fires,
 * checks that the script parser refuses unknown commands, and checks the box shop and the
 * equipping of dice against the player's cash and statistics. Each tutorial test passes a callback
 * in the TutorialContext that sets a local flag, so the end of a script is seen without reading
 * screen state.
 */
using System;
using System.IO;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Comics;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class VisualMenusTests
    {
        [Fact]
        public void TutorialScriptPlaysToItsEnd()
        {
            TestGame.StartLocal();
            bool ended = false;
            ScreensManager.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext { TutorialId = "tutorial_1", AfterTutorialCallback = () => ended = true });
            Engine.Run(3f);
            Assert.Contains("Text MessageText: A battle goes turn by turn.", Pointer.PrintScreen());

            // Taps at most ten times, waiting three seconds after each, so a script that never
            // ends fails instead of looping forever.
            for (int i = 0; i < 10 && !ended; i++)
            {
                Assert.True(Pointer.Tap("TutorialScreen"));
                Engine.Run(3f);
            }
            Assert.True(ended);

            // A script that hides the balloon when none is shown goes on.
            ended = false;
            ScreensManager.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext { TutorialId = "tutorial_1", AfterTutorialCallback = () => ended = true });
            Engine.Run(3f);
            TutorialScreen screen = UnityEngine.Object.FindObjectOfType<TutorialScreen>();
            // Replaces the commands with a parsed script of two hides and an end, with the index
            // set to -1, before its first command; one tap must then run it to its end.
            screen.Commands = CommandsParser.Parse("hide\nhide\nend");
            screen.CurrentCommandIndex = -1;
            Assert.True(Pointer.Tap("TutorialScreen"));
            Engine.Run(3f);
            Assert.True(ended);
        }

        [Fact]
        public void HoldingATutorialOffersToSkipIt()
        {
            TestGame.StartLocal();
            bool ended = false;
            ScreensManager.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext { TutorialId = "tutorial_1", AfterTutorialCallback = () => ended = true });
            Engine.Run(3f);
            // Holding for one second opens the skip question; No returns to the script's message,
            // while a second hold followed by Yes ends the tutorial.
            Assert.True(Pointer.Hold("TutorialScreen", 1f));
            Assert.Contains("Text MessageText: Do you really want to skip the tutorial?", Pointer.PrintScreen());

            TestGame.Tap("NoButton");
            Assert.Contains("Text MessageText: A battle goes turn by turn.", Pointer.PrintScreen());
            Assert.True(Pointer.Hold("TutorialScreen", 1f));
            TestGame.Tap("YesButton");
            Assert.True(ended);
        }

        [Fact]
        public void AScriptWithAnUnknownCommandIsRefused()
        {
            // The unknown command sits on the script's second line, and the error message must
            // name that line.
            FormatException error = Assert.Throws<FormatException>(() => CommandsParser.Parse("frame\nfly away"));
            Assert.Contains("2", error.Message);
        }

        [Fact]
        public void BuyingABoxInTheShopSpendsTheCash()
        {
            Player player = TestGame.StartLocal();
            // With 60 cash, buying the large box leaves 10, so it costs 50; a second purchase with
            // only 10 left changes nothing.
            player.Cash = 60;
            TestGame.Tap("StartButton");
            TestGame.Tap("ShowShopButton");
            TestGame.Tap("large_box");
            TestGame.Tap("BuyBoxButton");

            Assert.Equal(10, player.Cash);
            Assert.Equal(DiceBoxSize.Large, player.Boxes[0]);
            Assert.Equal("10", TestGame.Label("Cash"));

            // Not enough cash for another one.
            TestGame.Tap("BuyBoxButton");
            Assert.Equal(10, player.Cash);
            Assert.Single(player.Boxes);
        }

        [Fact]
        public void EquippingADieAndTakingItOffChangesTheStatistics()
        {
            Player player = TestGame.StartLocal();
            player.Bag[0] = EquipmentItem.CreateDiceOfType(ItemType.stats_increase_life);
            long life = player.GetStatistics().Life;
            ScreensManager.Instance.NavigateTo(typeof(PlayerProfileScreen), null);
            Engine.Run(3f);
            // Tapping the first bag slot equips the life die, empties bag slot 0 and raises the
            // life shown on the LifeLable label.
            Assert.True(Pointer.Tap("BagItem1"));

            Assert.True(player.GetStatistics().Life > life);
            Assert.Null(player.Bag[0]);
            Assert.Contains("Text LifeLable: " + player.GetStatistics().Life, Pointer.PrintScreen());

            // Tapping the second equipped slot takes the die off; life returns to its first value
            // and the die goes back to bag slot 0.
            Assert.True(Pointer.Tap("EquipedItem2"));
            Assert.Equal(life, player.GetStatistics().Life);
            Assert.Equal(ItemType.stats_increase_life, player.Bag[0].Type);
            Assert.Contains("Text LifeLable: " + life, Pointer.PrintScreen());
        }
    }
}
