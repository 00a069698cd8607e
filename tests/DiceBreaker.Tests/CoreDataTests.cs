/*
 * Checks the game's data layer through whole game starts: the configuration download and its
 * version, the encrypted save and its reload, the opening of episodes and the order of opponents,
 * box prices, and the statistics given by equipped dice. StartGame starts a game with an account
 * or, when the account is null, a local one. It returns the progress held by ProgressManager.
 * Passing false for newFolders keeps the files of the previous start, which is how these tests
 * reload a save or reuse downloaded data. Progress is changed through GameManager and Player calls
 * rather than screen taps.
 */
using System.IO;
using Newtonsoft.Json;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class CoreDataTests
    {
        private static PresistantProgress StartGame(string account, bool newFolders = true)
        {
            if (account == null)
            {
                TestGame.StartLocal(newFolders);
            }
            else
            {
                TestGame.Start(account, newFolders);
            }
            Assert.NotNull(ProgressManager.Instance.Progress.Player);
            return ProgressManager.Instance.Progress;
        }

        [Fact]
        public void ConfigurationIsDownloadedAndLoaded()
        {
            BalanceData configuration = StartGame("player@example.com").Configuration;

            // The start must have written episodes.json into the data folder and must report
            // version 1 of the data.
            Assert.True(File.Exists(GameVariables.DATA_PATH + "episodes.json"));
            Assert.Equal("1", GameManager.Instance.GetDataVersionString());
            // The story order begins with opponent 00_0_00.
            Assert.Equal("00_0_00", configuration.OpponentsOrder[0]);
            // Every battle must carry the difficulty of the outer index it is stored under,
            // including each battle reached through a ContinueWidth chain. For example, with d =
            // 1, every battle under Episodes[1] must be (DificultyLevel)1.
            for (int d = 0; d < configuration.Episodes.Length; d++)
            {
                foreach (Episode episode in configuration.Episodes[d])
                {
                    Assert.Equal((DificultyLevel)d, episode.Dificulty);
                    foreach (Battle first in episode.Battles)
                    {
                        for (Battle battle = first; battle != null; battle = battle.ContinueWidth)
                        {
                            Assert.Equal((DificultyLevel)d, battle.Dificulty);
                        }
                    }
                }
            }

            // A new version whose files do not all come down is not kept as downloaded.
            string internet = Settings.InternetFolder;
            // Settings is shared by all tests, so the internet folder is swapped for one under the
            // data path and restored in finally, even if the start throws.
            Settings.InternetFolder = Path.Combine(Settings.PersistentDataPath, "internet");
            string manifest = Path.Combine(Settings.InternetFolder, "game-content.example", "configdata", "1.0");
            Directory.CreateDirectory(Path.GetDirectoryName(manifest));
            // The manifest offers version 2 with a single resource whose file this test never
            // writes under the internet folder, so that download cannot complete.
            File.WriteAllText(manifest, "{ \"Version\": \"2\", \"Resources\": [ { \"Name\": \"opponents\", \"Uri\": \"https://game-content.example/config/opponents.json\" } ] }");
            try
            {
                // false keeps the version 1 files from the first start.
                StartGame("player@example.com", false);
            }
            finally
            {
                Settings.InternetFolder = internet;
            }
            // The version stays at 1: the incomplete version 2 is not recorded.
            Assert.Equal("1", GameManager.Instance.GetDataVersionString());
        }

        [Fact]
        public void NewLocalGameIsSavedEncryptedAndLoadedBackTheSame()
        {
            PresistantProgress progress = StartGame(null);
            // A new local player starts with add_harmonizer in the first equipment slot.
            Assert.Equal(ItemType.add_harmonizer, progress.Player.Equipment[0].Type);
            progress.Player.Cash = 120;
            progress.Player.Experience = 150;
            progress.Player.AddNewBox(DiceBoxSize.Large);
            progress.Player.PlaceEquipmentItemInBag(EquipmentItem.CreateDiceOfType(ItemType.add_potion));
            // Saving happens here, after the cash, experience, a large box and a potion die were
            // changed, so the file must hold all of them.
            GameManager.Instance.UpdateProgressAndSave(progress.Configuration.Episodes[0][0].Battles[0], BattleStatus.Done);
            // A save written as plain JSON would begin with '{'.
            Assert.NotEqual('{', File.ReadAllText(GameVariables.SAVE_PATH)[0]);

            PresistantProgress loaded = StartGame(null, false);
            // Comparing the serialized persistent data checks every saved field of the player at
            // once, not just the fields set above.
            Assert.Equal(JsonConvert.SerializeObject(progress.Player.GetPresistantData()), JsonConvert.SerializeObject(loaded.Player.GetPresistantData()));
            Assert.Equal(BattleStatus.Done, loaded.Configuration.Episodes[0][0].Battles[0].Status);
            Assert.Equal(DiceBoxSize.Large, loaded.Player.Boxes[0]);
            // With 150 experience the text reads "150 / 250", and the level index is 1.
            Assert.Equal("150 / 250", GameManager.Instance.GetPlayerExperienceString());
            Assert.Equal(1, loaded.Player.LevelIndex);
        }

        [Fact]
        public void EpisodesOpenAndOpponentsComeInStoryOrder()
        {
            PresistantProgress progress = StartGame("player@example.com");
            Episode[] easy = progress.Configuration.Episodes[0];
            // At the start only the first easy episode is open, and 00_0_00 is the next opponent.
            Assert.True(GameManager.Instance.GetEpisodes(DificultyLevel.Easy)[0].IsAvailable);
            Assert.False(GameManager.Instance.GetEpisodes(DificultyLevel.Easy)[1].IsAvailable);
            Assert.True(GameManager.Instance.IsNextOpponent("00_0_00"));

            // Winning every battle of the first easy episode opens the second one and makes it
            // next, while the first normal episode stays closed.
            foreach (Battle battle in easy[0].Battles)
            {
                GameManager.Instance.UpdateProgressAndSave(battle, BattleStatus.Done);
            }
            Assert.True(GameManager.Instance.GetEpisodes(DificultyLevel.Easy)[1].IsAvailable);
            Assert.True(GameManager.Instance.GetEpisodes(DificultyLevel.Easy)[1].IsNext);
            Assert.False(GameManager.Instance.GetEpisodes(DificultyLevel.Normal)[0].IsAvailable);
            // The next opponent moves on to 01_0_00.
            Assert.Equal("01_0_00", progress.GetNextOpponentId());

            // A lost battle does not undo a won one; the continued battle is won with its first part.
            GameManager.Instance.UpdateProgressAndSave(easy[0].Battles[0], BattleStatus.Fail);
            Assert.Equal(BattleStatus.Done, easy[0].Battles[0].Status);
            foreach (Battle battle in easy[1].Battles)
            {
                GameManager.Instance.UpdateProgressAndSave(battle, BattleStatus.Done);
            }
            Assert.True(GameManager.Instance.GetOpponentStatus("01_0_03"));
            // Winning the second easy episode moves the next opponent to 00_1_00 and opens the
            // first normal episode.
            Assert.Equal("00_1_00", progress.GetNextOpponentId());
            Assert.True(GameManager.Instance.GetEpisodes(DificultyLevel.Normal)[0].IsAvailable);
        }

        [Fact]
        public void BoxPricesGrowWithBoxesBought()
        {
            Player player = StartGame("player@example.com").Player;
            // With no boxes bought, a small box costs 20; after two are bought it costs 24, while
            // a large box costs 50.
            Assert.Equal(20, GameManager.Instance.GetBoxPrice(DiceBoxSize.Small));
            player.AddNewBox(DiceBoxSize.Small);
            player.AddNewBox(DiceBoxSize.Small);
            Assert.Equal(24, GameManager.Instance.GetBoxPrice(DiceBoxSize.Small));
            Assert.Equal(50, GameManager.Instance.GetBoxPrice(DiceBoxSize.Large));
        }

        [Fact]
        public void EquippedDiceChangeTheStatistics()
        {
            Player player = StartGame("player@example.com").Player;
            // Slots 1 and 2 get a level-1 life die and a level-2 damage die, and one more life die
            // goes only into the bag.
            player.Equipment[1] = new EquipmentItem("stats_increase_life", ItemType.stats_increase_life, ItemLevel.Lv1);
            player.Equipment[2] = new EquipmentItem("stats_increase_damage", ItemType.stats_increase_damage, ItemLevel.Lv2);
            player.PlaceEquipmentItemInBag(EquipmentItem.CreateDiceOfType(ItemType.stats_increase_life));

            CharacterData statistics = player.GetStatistics();
            Assert.Equal(110, statistics.Life);
            // Damage is a float, so it is compared to three decimal places.
            Assert.Equal(6f, statistics.Damage, 3);
            // The life string shows the same 110 as the statistics.
            Assert.Equal("110", GameManager.Instance.GetPlayerLifeString());
        }
    }
}
