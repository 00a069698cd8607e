using System.IO;
using RallaLia.DiceBreaker;
using StandIn;
using Xunit;

namespace DiceBreaker.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutAccountAcceptingTheLocalSaveReachesTheMainMenu()
        {
            // With no account the first screen asks about a local save; the manifest is written
            // already.
            Assert.Contains("Button YesButton", TestGame.Start(null));
            Assert.True(File.Exists(Path.Combine(Settings.PersistentDataPath, "manifest.json")));

            // Accepting shows the 320 x 50 banner ad.
            Assert.Contains("Admob: banner 'defaultBanner' (, 320 x 50) shown", TestGame.Printed(() => TestGame.Tap("YesButton")));

            string screen = Pointer.PrintScreen();
            Assert.Contains("Button StartButton", screen);
            Assert.DoesNotContain("YesButton", screen);
            Assert.True(File.Exists(Path.Combine(Settings.PersistentDataPath, "save.json")));
        }

        [Fact]
        public void WithAccountTheMainMenuComesAndTheGameIsSavedInPlayGames()
        {
            string screen = TestGame.Start("player@example.com");

            Assert.Contains("Button StartButton", screen);
            Assert.DoesNotContain("YesButton", screen);
            // With an account the game is saved in the saved-games folder, never in save.json.
            Assert.NotEmpty(Directory.GetFiles(Settings.SavedGamesFolder, "DB_*", SearchOption.AllDirectories));
            Assert.False(File.Exists(Path.Combine(Settings.PersistentDataPath, "save.json")));

            // The newer backup of one saved game is not loaded into another.
            string first = Settings.SavedGamesFolder;
            // The other folder's game is made first, so the backup written later in the first
            // folder is the newer one.
            Settings.SavedGamesFolder = first + "-other";
            TestGame.Start("player@example.com", false);
            Settings.SavedGamesFolder = first;
            TestGame.Start("player@example.com", false);
            GameManager.Instance.GetPlayer().Cash = 500;
            ProgressManager.Instance.Progress.SaveGameBackup();
            Settings.SavedGamesFolder = first + "-other";
            TestGame.Start("player@example.com", false);
            // Still 0: the 500 of the other saved game did not reach this one.
            Assert.Equal(0, GameManager.Instance.GetPlayer().Cash);
        }

        [Fact]
        public void OfflineTheGameWaitsForTheInternet()
        {
            // Offline is reset in finally so a failed check leaves later tests online.
            Settings.Offline = true;
            try
            {
                Assert.Contains("Text MessageText: No internet connection.", TestGame.Start(null));
                Assert.False(File.Exists(Path.Combine(Settings.PersistentDataPath, "manifest.json")));
            }
            finally
            {
                Settings.Offline = false;
            }
            // Back online, OK retries and the local save question comes.
            TestGame.Tap("OkButton");
            Engine.Run(5f);

            Assert.Contains("Button YesButton", Pointer.PrintScreen());
            Assert.True(File.Exists(Path.Combine(Settings.PersistentDataPath, "manifest.json")));
        }

        [Fact]
        public void DecliningTheLocalSaveOrAnUnreadableSaveQuits()
        {
            TestGame.Start(null);
            TestGame.Tap("NoButton");
            Assert.True(Engine.QuitRequested);

            // StartLocal(false) keeps this folder, so the game finds the unreadable file.
            File.WriteAllText(Path.Combine(Settings.PersistentDataPath, "save.json"), "not a save");
            TestGame.StartLocal(false);
            Assert.True(Engine.QuitRequested);
        }
    }
}
