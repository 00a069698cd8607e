using System;
using System.IO;
using RallaLia.DiceBreaker;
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

            for (int i = 0; i < 10 && !ended; i++)
            {
                Assert.True(Pointer.Tap("TutorialScreen"));
                Engine.Run(3f);
            }
            Assert.True(ended);
        }

        [Fact]
        public void EquippingADieFromTheBagChangesTheStatistics()
        {
            Player player = TestGame.StartLocal();
            player.Bag[0] = EquipmentItem.CreateDiceOfType(ItemType.stats_increase_life);
            long life = player.GetStatistics().Life;
            ScreensManager.Instance.NavigateTo(typeof(PlayerProfileScreen), null);
            Engine.Run(3f);
            Assert.True(Pointer.Tap("BagItem1"));

            Assert.True(player.GetStatistics().Life > life);
            Assert.Null(player.Bag[0]);
            Assert.Contains("Text LifeLable: " + player.GetStatistics().Life, Pointer.PrintScreen());
        }
    }
}
