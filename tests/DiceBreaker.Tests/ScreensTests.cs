/*
 * Drives the menus of a locally started game with taps and direct screen navigation, and checks
 * what each action leaves on screen, in the save, in the player object and in the preferences.
 * Most tests start with TestGame.StartLocal, which also returns the player whose cash, bag and
 * boxes are then set up directly. Navigations are followed by Engine.Run so that the new screen is
 * shown before anything on it is tapped.
 */
using System;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class ScreensTests
    {
        [Fact]
        public void ChoosingAnEpisodeOpensItsBattles()
        {
            TestGame.StartLocal();
            TestGame.Tap("StartButton");
            TestGame.Tap("episode_00");

            // The episode name label shows the English name, and a BattleSelectionScreen exists.
            Assert.Contains("Text EpisodeNameLabel: Street Trouble", Pointer.PrintScreen());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleSelectionScreen>());
        }

        // The language, the volumes and the calibration are kept in the preferences for the next start.
        [Fact]
        public void SettingsAreKeptForTheNextStart()
        {
            TestGame.StartLocal();
            TestGame.Tap("SettingsButton");
            try
            {
                // Value 1 of LanguageSelect chooses Polish, as shown by the Polish episode label
                // and by the stored "pl".
                Assert.True(Pointer.Set("LanguageSelect", "1"));
                Engine.Run(3f);
                Assert.True(Pointer.Set("MusicVolume", "0.3"));
                Assert.True(Pointer.Set("SfxVolume", "0.4"));
                TestGame.Tap("TouchDelayCalibration");
                Assert.True(Pointer.Set("DelayValue", "0.05"));
                TestGame.Tap("GoBackButton");
                TestGame.Tap("GoBackButton");
                TestGame.Tap("StartButton");
                // The doubled backslash makes the expected text contain a backslash followed by n,
                // not a line break.
                Assert.Contains("Text episode_00: Epizod I\\nKłopoty na ulicy", Pointer.PrintScreen());

                // Starts again with false; every value checked afterwards is read back from
                // PlayerPrefs and the managers after that start.
                TestGame.StartLocal(false);
                Assert.Equal("pl", UnityEngine.PlayerPrefs.GetString(LocalizationManager.LANGUAGE_PREF, null));
                Assert.Equal(0.3f, SoundManager.Instance.MusicVolume);
                Assert.Equal(0.4f, SoundManager.Instance.SFXVolume);
                Assert.Equal(0.05f, GameManager.Instance.ClockHandCalibration);
            }
            finally
            {
                // Runs even when an assertion fails, putting the language back to index 0 so later
                // tests still find English texts.
                LocalizationManager.SetLangCode(0);
            }
        }

        // The restart of a local game asks first: No keeps the progress, Yes deletes it and starts anew.
        [Fact]
        public void RestartingTheGameDeletesTheProgressOnlyIfConfirmed()
        {
            Player player = TestGame.StartLocal();
            // Sets cash to 50, marks the first battle Done and saves, so both the save and the
            // battle status show whether a reset happened.
            player.Cash = 50;
            GameManager.Instance.UpdateProgressAndSave(TestGame.FirstBattle(), BattleStatus.Done);
            TestGame.Tap("SettingsButton");
            TestGame.Tap("RestartGame");
            TestGame.Tap("NoButton");
            // After No, the save still holds the 50 cash.
            Assert.Equal(50, TestGame.Save().PlayerData.Cash);

            TestGame.Tap("RestartGame");
            TestGame.Tap("YesButton");
            // Two confirmations are needed for Yes: the restart itself, then the question about a
            // local save.
            TestGame.Tap("YesButton"); // a local save again
            Assert.Equal(0, GameManager.Instance.GetPlayer().Cash);
            Assert.NotEqual(BattleStatus.Done, TestGame.FirstBattle().Status);
            Assert.Equal(0, TestGame.Save().PlayerData.Cash);
            Assert.Contains("Button StartButton", Pointer.PrintScreen());
        }

        // Only a tutorial already offered opens from the list; it plays again and ends back on the list.
        [Fact]
        public void TheTutorialsListReplaysOfferedTutorials()
        {
            TestGame.StartLocal();
            // Marking tutorial_1 as offered leaves Tutorial2 unoffered, so tapping Tutorial2 must
            // not leave the tutorials screen.
            GameManager.Instance.Variables.SetBool("tutorial_1", true);
            TestGame.Tap("TutorialsButton");
            TestGame.Tap("Tutorial2");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<TutorialsScreen>());

            TestGame.Tap("Tutorial1");
            Assert.Contains("Text MessageText: A battle goes turn by turn.", Pointer.PrintScreen());
            // At most ten taps: a tutorial that never returns to the list fails the assertion
            // below instead of looping forever.
            for (int i = 0; i < 10 && UnityEngine.Object.FindObjectOfType<TutorialsScreen>() == null; i++)
            {
                TestGame.Tap("TutorialScreen");
            }
            Assert.Contains("Button Tutorial1", Pointer.PrintScreen());
        }

        [Fact]
        public void CreditsShowAndATapReturnsToTheMenu()
        {
            TestGame.StartLocal();
            TestGame.Tap("CreditsButton");
            Assert.Contains("Text CreditsLabel: Dice Breaker", Pointer.PrintScreen());

            TestGame.Tap("CreditsScreen");
            Assert.Contains("Button StartButton", Pointer.PrintScreen());
        }

        [Fact]
        public void OpeningABoughtBoxPutsItsDiceInTheBag()
        {
            Player player = TestGame.StartLocal();
            player.AddNewBox(DiceBoxSize.Small);
            ScreensManager.Instance.NavigateTo(typeof(BoxesScreen), null);
            Engine.Run(3f);
            // Opens the small box; the player's boxes must then be empty, and both the bag and the
            // saved bag must hold SMALL_BOX_SIZE non-null slots.
            TestGame.Tap("Box1");

            Assert.Empty(player.Boxes);
            Assert.Equal(DiceBreakerRules.SMALL_BOX_SIZE, Array.FindAll(player.Bag, item => item != null).Length);
            Assert.Equal(DiceBreakerRules.SMALL_BOX_SIZE, Array.FindAll(TestGame.Save().PlayerData.Bag, item => item != null).Length);
        }

        [Fact]
        public void FusingTwoEqualDiceGivesOneDieALevelHigher()
        {
            Player player = TestGame.StartLocal();
            // Bag indices 0 and 3 are the ones shown as Dice1 and Dice4, because the names count
            // from 1.
            player.Bag[0] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            player.Bag[3] = EquipmentItem.CreateDiceOfType(ItemType.add_potion);
            FuseBagDice1And4();

            // The fused die takes the first selected slot at Lv2, and the second slot is cleared.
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

        /// <summary>
        /// Opens the fusion screen, waits three seconds for it to show, then selects bag slots 0
        /// and 3 and presses fuse.
        /// </summary>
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
            // Takes the ContinueWidth battle of the third battle in Episodes[0][1] and opens a
            // comic screen whose context carries it.
            Battle battle = ProgressManager.Instance.Progress.Configuration.Episodes[0][1].Battles[2].ContinueWidth;
            ScreensManager.Instance.NavigateTo(typeof(ComicScreen), new CutsceneContext { ContinueWidthBattleContext = new BattleContext { Battle = battle } });
            Engine.Run(3f);
            Assert.Contains("Fake Dice Breaker", Pointer.PrintScreen());

            // Taps through the comic at most five times, stopping as soon as a BattleScreen
            // exists.
            for (int i = 0; i < 5 && UnityEngine.Object.FindObjectOfType<BattleScreen>() == null; i++)
            {
                TestGame.Tap("ComicScreen");
            }
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BattleScreen>());
        }
    }
}
