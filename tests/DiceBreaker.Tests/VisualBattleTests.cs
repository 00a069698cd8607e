/*
 * Checks two parts of the game from a local start: the dialog box, which passes each answer to its
 * callback, and the battle shop carousel, whose offer and price react to the player's turn data.
 */
using System.Collections.Generic;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class VisualBattleTests
    {
        [Fact]
        public void ADialogCallsBackWithTheAnswer()
        {
            TestGame.StartLocal();
            List<bool> answers = new List<bool>();

            // answers.Add is the callback, so the list keeps the answers in the order the buttons
            // were pressed.
            MessageManager.Instance.ShowDialogBox("Sure?", "Question", DialogBox.Buttons.YesNo, answers.Add);
            Engine.Run(1f);
            Assert.Contains("Text MessageText: Sure?", Pointer.PrintScreen());
            Assert.True(Pointer.Tap("YesButton"));
            Engine.Run(1f);
            // The second tap on YesButton must fail, because the dialog has closed after the first
            // answer.
            Assert.False(Pointer.Tap("YesButton"));

            MessageManager.Instance.ShowDialogBox("Sure?", "Question", DialogBox.Buttons.YesNo, answers.Add);
            Engine.Run(1f);
            TestGame.Tap("NoButton");

            Assert.Equal(new bool[] { true, false }, answers.ToArray());
            Assert.DoesNotContain("MessageText", Pointer.PrintScreen());
        }

        [Fact]
        public void TheBattleShopOffersThePlayersDiceAndBuyingSpendsDiamonds()
        {
            Player player = TestGame.StartLocal();
            player.Equipment[1] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");
            TestGame.Tap("Battle1");
            TestGame.Tap("NoButton");
            // Tries the shop button once a second for at most 20 tries, until the battle lets it
            // be tapped.
            for (int i = 0; i < 20 && !Pointer.Tap("BtnShopAction"); i++)
            {
                Engine.Run(1f);
            }
            Engine.Run(3f);

            List<string> offered = new List<string>();
            // Reads the product name three times, dragging the carousel left by one item width
            // after each read.
            for (int i = 0; i < 3; i++)
            {
                offered.Add(TestGame.Label("ProductName"));
                Assert.True(Pointer.Drag("ShopItems", -ShopItemsCarusel.ITEM_WIDTH, 0f));
                Engine.Run(1f);
            }
            Assert.Equal(new string[] { "Potion", "Harmonizer", "Harmonizer" }, offered.ToArray());

            CharacterTurnData turn = BattleManager.Instance.PlayerTurnData;
            // With diamonds set to 3 and the carousel dragged back by one item width, buying must
            // leave 2 diamonds and one potion, and the price label must then start with 2.
            turn.Diamonds = 3;
            Assert.True(Pointer.Drag("ShopItems", ShopItemsCarusel.ITEM_WIDTH, 0f));
            TestGame.Tap("BuyBatton");

            Assert.Equal(2, turn.Diamonds);
            Assert.Equal(1, turn.NumberOfPotions);
            Assert.StartsWith("2", TestGame.Label("ProductPrice"));
        }
    }
}
