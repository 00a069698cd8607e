using System;
using System.IO;
using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

namespace DiceBreaker.Tests
{
    public class StartTests
    {
        // Starts the game as the host does: its recipes, the splash scene, then three seconds of frames.
        private static string StartGame(string account)
        {
            Engine.Reset();
            Settings.PersistentDataPath = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            Settings.SavedGamesFolder = Path.Combine(Settings.PersistentDataPath, "play-games");
            Settings.SignedInAccount = account;
            DiceBreaker.Host.Recipes.RegisterAll();
            SceneManager.LoadScene("splash");
            Engine.Run(3f);
            return Pointer.PrintScreen();
        }

        [Fact]
        public void WithoutAccountAcceptingTheLocalSaveReachesTheMainMenu()
        {
            Assert.Contains("Button YesButton", StartGame(null));
            Assert.True(File.Exists(Path.Combine(Settings.PersistentDataPath, "manifest.json")));

            Assert.True(Pointer.Tap("YesButton"));
            Engine.Run(3f);

            string screen = Pointer.PrintScreen();
            Assert.Contains("Button StartButton", screen);
            Assert.DoesNotContain("YesButton", screen);
            Assert.True(File.Exists(Path.Combine(Settings.PersistentDataPath, "save.json")));
        }

        [Fact]
        public void WithAccountTheMainMenuComesAndTheGameIsSavedInPlayGames()
        {
            string screen = StartGame("player@example.com");

            Assert.Contains("Button StartButton", screen);
            Assert.DoesNotContain("YesButton", screen);
            Assert.NotEmpty(Directory.GetFiles(Settings.SavedGamesFolder, "DB_*", SearchOption.AllDirectories));
            Assert.False(File.Exists(Path.Combine(Settings.PersistentDataPath, "save.json")));
        }
    }
}
