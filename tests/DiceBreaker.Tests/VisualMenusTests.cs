using System;
using System.IO;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

namespace DiceBreaker.Tests
{
    public class VisualMenusTests
    {
        // The game as the host starts it, with a new local save, at the main menu.
        private static Player StartGame()
        {
            Engine.Reset();
            Settings.PersistentDataPath = Path.Combine(Path.GetTempPath(), "menus-" + Guid.NewGuid().ToString("N"));
            Settings.SignedInAccount = null;
            DiceBreaker.Host.Recipes.RegisterAll();
            SceneManager.LoadScene("splash");
            Engine.Run(3f);
            Assert.True(Pointer.Tap("YesButton"));
            Engine.Run(3f);
            return GameManager.Instance.GetPlayer();
        }

        [Fact]
        public void TutorialScriptPlaysToItsEnd()
        {
            StartGame();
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
            Player player = StartGame();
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
