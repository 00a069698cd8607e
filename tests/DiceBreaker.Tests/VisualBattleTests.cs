using System;
using System.Collections.Generic;
using System.IO;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

namespace DiceBreaker.Tests
{
    public class VisualBattleTests
    {
        // The game as the host starts it, with a new local save, at the main menu.
        private static Player StartGame()
        {
            Engine.Reset();
            Settings.PersistentDataPath = Path.Combine(Path.GetTempPath(), "visual-battle-" + Guid.NewGuid().ToString("N"));
            Settings.SignedInAccount = null;
            DiceBreaker.Host.Recipes.RegisterAll();
            SceneManager.LoadScene("splash");
            Engine.Run(3f);
            Tap("YesButton");
            return GameManager.Instance.GetPlayer();
        }

        private static void Tap(string name)
        {
            Assert.True(Pointer.Tap(name), name);
            Engine.Run(3f);
        }

        [Fact]
        public void ADialogCallsBackOnceWithTheAnswer()
        {
            StartGame();
            List<bool> answers = new List<bool>();

            MessageManager.Instance.ShowDialogBox("Sure?", "Question", DialogBox.Buttons.YesNo, answers.Add);
            Engine.Run(1f);
            Assert.Contains("Text MessageText: Sure?", Pointer.PrintScreen());
            Assert.True(Pointer.Tap("YesButton"));
            Pointer.Tap("YesButton");
            Engine.Run(1f);
            Assert.False(Pointer.Tap("YesButton"));

            MessageManager.Instance.ShowDialogBox("Sure?", "Question", DialogBox.Buttons.YesNo, answers.Add);
            Engine.Run(1f);
            Tap("NoButton");

            Assert.Equal(new bool[] { true, false }, answers.ToArray());
            Assert.DoesNotContain("MessageText", Pointer.PrintScreen());
        }

        [Fact]
        public void TheBattleShopOffersThePlayersDiceAndBuyingSpendsDiamonds()
        {
            Player player = StartGame();
            player.Equipment[1] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            Tap("StartButton");
            Tap("episode_00");
            Tap("Battle1");
            Tap("NoButton");
            for (int i = 0; i < 20 && !Pointer.Tap("BtnShopAction"); i++)
            {
                Engine.Run(1f);
            }
            Engine.Run(3f);

            List<string> offered = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                offered.Add(Label("ProductName"));
                Assert.True(Pointer.Drag("ShopItems", -ShopItemsCarusel.ITEM_WIDTH, 0f));
                Engine.Run(1f);
            }
            Assert.Equal(new string[] { "Potion", "Harmonizer", "Harmonizer" }, offered.ToArray());

            CharacterTurnData turn = BattleManager.Instance.PlayerTurnData;
            turn.Diamonds = 3;
            Assert.True(Pointer.Drag("ShopItems", ShopItemsCarusel.ITEM_WIDTH, 0f));
            Tap("BuyBatton");

            Assert.Equal(2, turn.Diamonds);
            Assert.Equal(1, turn.NumberOfPotions);
            Assert.StartsWith("2", Label("ProductPrice"));
        }

        private static string Label(string name)
        {
            string prefix = "Text " + name + ": ";
            foreach (string line in Pointer.PrintScreen().Split('\n'))
            {
                if (line.StartsWith(prefix))
                {
                    return line.Substring(prefix.Length);
                }
            }
            return null;
        }
    }
}
