// Stand-in for the Google Play Games saved-game service (a service we cannot have): each saved game of the signed-in account is a file in StandIn.Settings.SavedGamesFolder/<account>/ (NAME.save, the bytes) with a side file (NAME.json: description, time played, last change, cover PNG).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class FolderSavedGameClient : ISavedGameClient
    {
        private static string Folder
        {
            get { return Path.Combine(StandIn.Settings.SavedGamesFolder, StandIn.Settings.SignedInAccount ?? ""); }
        }

        // Opens the saved game, creating an empty one when there is none of that name.
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // Here source and resolutionStrategy are ignored and the callback runs before the
            // method returns, while the plugin reads from the cache or the network as source says
            // and settles conflicting copies by the strategy.
            FolderSavedGame game = Load(filename);
            if (game == null)
            {
                game = new FolderSavedGame();
                game.Filename = filename;
                game.LastModifiedTimestamp = DateTime.Now;
                Write(game, new byte[0]);
            }
            game.IsOpen = true;
            callback(SavedGameRequestStatus.Success, game);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            FolderSavedGame game = metadata as FolderSavedGame;
            if (game == null || !game.IsOpen)
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(Path.Combine(Folder, game.Filename + ".save")));
        }

        // Writes the bytes and the metadata; as in the plugin, the committed game is closed afterwards.
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            FolderSavedGame game = metadata as FolderSavedGame;
            if (game == null || !game.IsOpen)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            game.IsOpen = false;
            FolderSavedGame saved = Load(game.Filename) ?? game;
            if (updateForMetadata.UpdatedDescription != null)
            {
                saved.Description = updateForMetadata.UpdatedDescription;
            }
            if (updateForMetadata.UpdatedPlayedTime.HasValue)
            {
                saved.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime.Value;
            }
            if (updateForMetadata.UpdatedPngCoverImage != null)
            {
                saved.CoverImage = updateForMetadata.UpdatedPngCoverImage;
            }
            saved.LastModifiedTimestamp = DateTime.Now;
            Write(saved, updatedBinaryData);
            callback(SavedGameRequestStatus.Success, saved);
        }

        // The player picks the most recent saved game, or "create new" (a game without a file name) when there is none.
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            // The title, the limit and the create and delete flags are ignored and no screen
            // appears, so the status is always SavedGameSelected, while the plugin shows a
            // selection screen that the player may also close.
            FolderSavedGame latest = new FolderSavedGame();
            if (Directory.Exists(Folder))
            {
                foreach (string path in Directory.GetFiles(Folder, "*.json"))
                {
                    FolderSavedGame game = Load(Path.GetFileNameWithoutExtension(path));
                    if (latest.Filename == null || game.LastModifiedTimestamp > latest.LastModifiedTimestamp)
                    {
                        latest = game;
                    }
                }
            }
            callback(SelectUIStatus.SavedGameSelected, latest);
        }

        private static FolderSavedGame Load(string filename)
        {
            string path = Path.Combine(Folder, filename + ".json");
            if (!File.Exists(path))
            {
                return null;
            }
            FolderSavedGame game = JsonSerializer.Deserialize<FolderSavedGame>(File.ReadAllText(path));
            game.Filename = filename;
            return game;
        }

        private static void Write(FolderSavedGame game, byte[] data)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Path.Combine(Folder, game.Filename + ".save"), data);
            File.WriteAllText(Path.Combine(Folder, game.Filename + ".json"), JsonSerializer.Serialize(game));
        }

        private sealed class FolderSavedGame : ISavedGameMetadata
        {
            [JsonIgnore]
            public bool IsOpen { get; set; }

            [JsonIgnore]
            public string Filename { get; set; }

            public string Description { get; set; }

            public TimeSpan TotalTimePlayed { get; set; }

            public DateTime LastModifiedTimestamp { get; set; }

            public byte[] CoverImage { get; set; }
        }
    }
}
