using System;
using System.IO;
using Newtonsoft.Json;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Core.Presistance;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class ScreensTests
    {
        private static PresistantData Save()
        {
            return JsonConvert.DeserializeObject<PresistantData>(DataCrypto.Decrypt(File.ReadAllText(GameVariables.SAVE_PATH)));
        }

        private static Battle FirstBattle()
        {
            return ProgressManager.Instance.Progress.Configuration.Episodes[0][0].Battles[0];
        }

        [Fact]
        public void ChoosingAnEpisodeOpensItsBattles()
        {
            TestGame.StartLocal();
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");

            Assert.Contains("Text EpisodeNameLabel: Street Trouble", Pointer.PrintScreen());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleSelectionScreen>());
        }

        [Fact]
        public void WonBattleSummaryPaysThePlayerAndMarksTheBattleDone()
        {
            Player player = TestGame.StartLocal();
            ScreensManager.Instance.NavigateTo(typeof(BattleSummaryScreen), new BattleSummaryScreenContext
            {
                Battle = FirstBattle(), Status = BattleStatus.Done, Cash = 40, Experience = 25
            });
            Engine.Run(3f);
            TestGame.Tap("ContinueButton");

            Assert.Equal(40, player.Cash);
            Assert.Equal(25, player.Experience);
            PresistantData save = Save();
            Assert.Equal(BattleStatus.Done, save.Statuses[0][0][0]);
            Assert.Equal(40, save.PlayerData.Cash);
        }

        [Fact]
        public void OpeningABoughtBoxPutsItsDiceInTheBag()
        {
            Player player = TestGame.StartLocal();
            player.AddNewBox(DiceBoxSize.Small);
            ScreensManager.Instance.NavigateTo(typeof(BoxesScreen), null);
            Engine.Run(3f);
            TestGame.Tap("Box1");

            Assert.Empty(player.Boxes);
            Assert.Equal(DiceBreakerRules.SMALL_BOX_SIZE, Array.FindAll(player.Bag, item => item != null).Length);
            Assert.Equal(DiceBreakerRules.SMALL_BOX_SIZE, Array.FindAll(Save().PlayerData.Bag, item => item != null).Length);
        }

        [Fact]
        public void FusingTwoEqualDiceGivesOneDieALevelHigher()
        {
            Player player = TestGame.StartLocal();
            player.Bag[0] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            player.Bag[3] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            FuseBagDice1And4();

            Assert.Equal(ItemLevel.Lv2, player.Bag[0].Level);
            Assert.Equal(ItemType.add_potion, player.Bag[0].Type);
            Assert.Null(player.Bag[3]);

            // Dice of other levels do not fuse.
            player.Bag[3] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            FuseBagDice1And4();
            Assert.Equal(ItemLevel.Lv2, player.Bag[0].Level);
            Assert.Equal(ItemLevel.Lv1, player.Bag[3].Level);

            // A skin die fuses with a typed die of any level, not with a blank die of another level.
            EquipmentItem skin = new EquipmentItem("_wood", ItemType.skin, ItemLevel.Lv1);
            Assert.True(DiceBreakerRules.CanMergeDices(skin, player.Bag[0]));
            Assert.False(DiceBreakerRules.CanMergeDices(skin, new EquipmentItem("blank", ItemType.blank, ItemLevel.Lv2)));
        }

        private static void FuseBagDice1And4()
        {
            ScreensManager.Instance.NavigateTo(typeof(DiceFusionScreen), null);
            Engine.Run(3f);
            TestGame.Tap("Dice1");
            TestGame.Tap("Dice4");
            TestGame.Tap("FuseButton");
        }

        [Fact]
        public void BattleWithAComicPlaysItAndGoesOn()
        {
            TestGame.StartLocal();
            GameManager.Instance.Variables.SetBool("tutorial_1", true);
            Battle battle = ProgressManager.Instance.Progress.Configuration.Episodes[0][1].Battles[2].ContinueWidth;
            ScreensManager.Instance.NavigateTo(typeof(ComicScreen), new CutsceneContext { ContinueWidthBattleContext = new BattleContext { Battle = battle } });
            Engine.Run(3f);
            Assert.Contains("Fake Dice Breaker", Pointer.PrintScreen());

            for (int i = 0; i < 5 && UnityEngine.Object.FindObjectOfType<BattleScreen>() == null; i++)
            {
                TestGame.Tap("ComicScreen");
            }
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleScreen>());
        }
    }
}
