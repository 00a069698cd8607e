/*
 * Loads and saves the player's progress, either to a local encrypted file or to a Google Play
 * Games saved game, and tracks which opponents have been beaten. LoadProgress signs the user in,
 * then either lets them pick a cloud save or falls back to the local file. Each successful load
 * ends in LoadProgressFromPresistantData or CreateNewGameAndSave, which set Player and Variables
 * before the callback runs. _currentGameFileName picks the mode: null means a local game;
 * otherwise saves go through OpenGameFromCloud and a commit. Battle statuses are copied into a
 * three-level array on save and back onto Configuration's battles on load, which also refreshes
 * _opponentsStatus for GetNextOpponentId.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using RallaLia.DiceBreaker.Core.Presistance;
using RallaLia.DiceBreaker.Visual;
using System.Text;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Security.Cryptography;
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class PresistantProgress
    {
        /// <summary>
        /// PNG bytes, encoded once in the constructor and reused as the cover image on each cloud
        /// commit.
        /// </summary>
        private byte[] SaveCoverImage;
        /// <summary>
        /// Null while playing locally. It is set when a cloud game is opened or created, which
        /// turns IsLocalGame false and sends SaveGame down the cloud path.
        /// </summary>
        private string _currentGameFileName = null;
        /// <summary>
        /// The last cloud game that opened successfully. OpenGameFromCloud reuses it only while the
        /// file name matches and it is still open, so a closed game gets reopened.
        /// </summary>
        private ISavedGameMetadata _cachedGame = null;
        /// <summary>
        /// Maps each opponent id to whether its battle is Done. UpdateOpponentStatus fills it. The
        /// 300 is only the starting capacity.
        /// </summary>
        private Dictionary<string, bool> _opponentsStatus = new Dictionary<string, bool>(300);

        public bool IsInitialized { get; private set; }
        public Player Player { get; private set; }
        public BalanceData Configuration { get; private set; }
        public VariablesContainer Variables { get; private set; }
        public bool IsLocalGame { get { return _currentGameFileName == null; } }
        /// <summary>
        /// Each cloud file gets its own local backup: the fixed backup path, then ".", then the
        /// cloud file name.
        /// </summary>
        private string CloudSaveBackupPath { get { return GameVariables.CLOUD_SAVE_BACKUP_PATH + "." + _currentGameFileName; } }

        /// <summary>
        /// Copied from the cloud metadata on load and written back as played time on each cloud
        /// commit. Nothing in this class advances it.
        /// </summary>
        public TimeSpan TotalTimePlayed = TimeSpan.Zero;

        public PresistantProgress(BalanceData configuration, Texture2D saveCoverImage)
        {
            IsInitialized = false;

            SaveCoverImage = saveCoverImage.EncodeToPNG();
            Configuration = configuration;
            
            // Loads the balance data only if it is not already loaded. Loading and saving progress
            // both index its Episodes.
            if (!Configuration.IsInitialized)
            {
                Configuration.LoadGameData();
            }
        }

        /// <summary>
        /// Opens the Play Games save picker (up to 3 saves, create and delete allowed). Picking an
        /// entry goes to LoadGameFromCloud, which treats an empty file name as a new game. Closing
        /// the picker asks whether to play locally; answering No reopens the picker, so the user
        /// stays in this loop until they choose. Any other status shows an error and quits.
        /// </summary>
        private void ShowSelectCloudFileUI(Action callback)
        {
            uint maxNumToDisplay = 3;
            bool allowCreateNew = true;
            bool allowDelete = true;

            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.ShowSelectSavedGameUI(
                LocalizationManager.GetLocalizedString("select_saved_game"),
                maxNumToDisplay,
                allowCreateNew,
                allowDelete, 
                (status, game) =>
                {
                    if (status == SelectUIStatus.SavedGameSelected)
                    {
                        LoadGameFromCloud(game.Filename, callback);
                    }
                    else if (status == SelectUIStatus.UserClosedUI)
                    {
                        MessageManager.Instance.ShowDialogBox(LocalizationManager.GetLocalizedString("message_local_game_content"), LocalizationManager.GetLocalizedString("message_local_game_title"), DialogBox.Buttons.YesNo, (playUsingLocalSave) =>
                        {
                            if (playUsingLocalSave)
                            {
                                LoadLocalGame(callback);
                            }
                            else
                            {
                                ShowSelectCloudFileUI(callback);
                            }
                        });
                    }
                    else
                    {
                        MessageManager.Instance.ShowDialogBox(status.ToString(), LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly, (_) => Application.Quit());
                    }
                });
        }

        /// <summary>
        /// An empty file name starts a new cloud save named by timestamp. Otherwise this opens the
        /// file, records its name and played time, reads its bytes, and picks between the remote
        /// data and this file's local backup by their saved Date.
        /// </summary>
        private void LoadGameFromCloud(string filename, Action callback)
        {
            if (string.IsNullOrEmpty(filename))
            {
                CreateNewGameAndSave(true, callback);
                return;
            }

            OpenGameFromCloud(filename, (openGameStatus, game) =>
            {
                if (openGameStatus == SavedGameRequestStatus.Success)
                {
                    _currentGameFileName = game.Filename;
                    TotalTimePlayed = game.TotalTimePlayed;

                    ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                    savedGameClient.ReadBinaryData(game, (readBinaryDataStatus, data) =>
                    {
                        if (readBinaryDataStatus == SavedGameRequestStatus.Success)
                        {
                            // local save file
                            PresistantData localPresistantData = LoadGameBackupData();
                            // Continues when the remote bytes are non-empty or a backup exists.
                            // Empty remote bytes turn into a null remote below, so the backup is
                            // used. A null array, or empty bytes with no backup, shows NO DATA and
                            // quits.
                            if (data != null && (data.Length > 0 || localPresistantData != null))
                            {
                                // remote save file
                                PresistantData remotePresistantData = DecryptAndDeserializeData(Encoding.UTF8.GetString(data));

                                // The backup wins if it exists and the remote is missing or older.
                                // For example, remote saved at 10:00 and backup at 10:05: the
                                // backup is loaded, then SaveGame pushes it to the cloud before
                                // the callback. Equal dates keep the remote.
                                if (localPresistantData != null && (remotePresistantData == null || remotePresistantData.Date < localPresistantData.Date))
                                {
                                    // local bakc up is newer than the remote so use local backup and save it to remote
                                    LoadProgressFromPresistantData(localPresistantData, () =>
                                    {
                                        SaveGame(callback);
                                    });
                                }
                                else
                                {
                                    // remote data is newer or the is no local data
                                    LoadProgressFromPresistantData(remotePresistantData, callback);
                                }
                            }
                            else
                            {
                                MessageManager.Instance.ShowDialogBox("NO DATA", LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly, (_) => Application.Quit());
                            }
                        }
                        else
                        {
                            MessageManager.Instance.ShowDialogBox("READ " + readBinaryDataStatus.ToString(), LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly, (_) => Application.Quit());
                        }
                    });
                }
                else
                {
                    MessageManager.Instance.ShowDialogBox("OPEN " + openGameStatus.ToString(), LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly, (_) => Application.Quit());
                }
            });
        }

        /// <summary>
        /// Returns the cached game right away when it is the same file and still open. Otherwise it
        /// opens from cache or network, resolving conflicts by keeping the version with the longest
        /// playtime. It caches the game on success and passes status and game to the callback
        /// either way.
        /// </summary>
        private void OpenGameFromCloud(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (_cachedGame != null && _cachedGame.Filename == filename && _cachedGame.IsOpen)
            {
                callback(SavedGameRequestStatus.Success, _cachedGame);
                return;
            }

            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.OpenWithAutomaticConflictResolution(
                filename, 
                DataSource.ReadCacheOrNetwork, 
                ConflictResolutionStrategy.UseLongestPlaytime, 
                (status, game) =>
                {
                    if(status == SavedGameRequestStatus.Success)
                    {
                        _cachedGame = game;
                    }

                    callback(status, game);
                });
        }

        /// <summary>
        /// Commits the bytes with updated metadata: played time, a 1-based level text (LevelIndex 0
        /// gives "Player Lv 1") and the cover image. On failure it shows the status and still calls
        /// the callback after OK, so the caller continues in both cases.
        /// </summary>
        private void SaveGameToCloud(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime, Action callback)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            SavedGameMetadataUpdate updateForMetadata = new SavedGameMetadataUpdate.Builder()
                .WithUpdatedPlayedTime(totalPlaytime)
                .WithUpdatedDescription("Player Lv " + (Player.LevelIndex + 1))
                .WithUpdatedPngCoverImage(SaveCoverImage)
                .Build();

            savedGameClient.CommitUpdate(game, updateForMetadata, savedData, (commitUpdateStatus, g) =>
            {
                if (commitUpdateStatus == SavedGameRequestStatus.Success)
                {
                    callback();
                }
                else
                {
                    MessageManager.Instance.ShowDialogBox("SAVE " + commitUpdateStatus.ToString(), LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly, (_) => callback());
                }
            });
        }

        /// <summary>
        /// Public entry point. Once initialized it only calls back. Otherwise it signs in through
        /// Social.localUser: success goes to the save picker; failure asks whether to play locally,
        /// where Yes loads the local file and No quits.
        /// </summary>
        public void LoadProgress(Action callback)
        {
            if (IsInitialized)
            {
                callback();
                return;
            }

            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    ShowSelectCloudFileUI(callback);
                }
                else
                {
                    MessageManager.Instance.ShowDialogBox(LocalizationManager.GetLocalizedString("message_gpgsl_error_content"), LocalizationManager.GetLocalizedString("message_gpgsl_error_title"), DialogBox.Buttons.YesNo, (playUsingLocalSave) =>
                    {
                        if (playUsingLocalSave)
                        {
                            // local login
                            LoadLocalGame(callback);
                        }
                        else
                        {
                            Application.Quit();
                        }
                    });
                }
            });
        }

        /// <summary>
        /// A missing file starts a new local game; passing false keeps the file name null. Any
        /// exception while reading or loading quits without calling back. Because the callback runs
        /// inside the try, an exception thrown by the callback also ends in Application.Quit.
        /// </summary>
        private void LoadLocalGame(Action callback)
        {
            if (System.IO.File.Exists(GameVariables.SAVE_PATH))
            {
                try
                {
                    PresistantData data = DecryptAndDeserializeData(System.IO.File.ReadAllText(GameVariables.SAVE_PATH));
                    LoadProgressFromPresistantData(data, callback);
                }
                catch (Exception)
                {
                    // if something happens while reading save file, exit the game.
                    Application.Quit();
                }
            }
            else
            {
                CreateNewGameAndSave(false, callback);
            }
        }

        /// <summary>
        /// Rebuilds Variables and Player from the saved data, then copies each saved status onto
        /// the battle at the same difficulty, episode and battle index, refreshing the opponent map
        /// as it goes. The saved arrays must be at least as large as the configured ones in each
        /// dimension, or the indexing throws. IsInitialized is set only after every battle is
        /// copied.
        /// </summary>
        private void LoadProgressFromPresistantData(PresistantData data, Action callback)
        {
            Variables = new VariablesContainer(data.Variables);
            Player = new Player("DiceRanger", Configuration.BaseSettings.PlayerBaseStatistics, data.PlayerData);

            for (int d = 0; d < DiceBreakerRules.NUMBER_OF_DIFICULTY_LEVELS; d++)
            {
                for (int e = 0; e < Configuration.Episodes[d].Length; e++)
                {
                    for (int b = 0; b < Configuration.Episodes[d][e].Battles.Length; b++)
                    {
                        Battle battle = Configuration.Episodes[d][e].Battles[b];
                        BattleStatus status = data.Statuses[d][e][b];
                        battle.Status = status;

                        UpdateOpponentStatus(battle);
                    }
                }
            }

            IsInitialized = true;
            callback.Invoke();
        }

        /// <summary>
        /// Local time as digits from year down to ten-thousandths of a second, 18 characters long,
        /// so the names sort by creation time.
        /// </summary>
        public static string GetTimestamp()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>
        /// For a cloud game, the "DB_" plus timestamp name is set before SaveGame, so the save goes
        /// to the cloud. The new player starts from default data with equipment slot 0 set to a
        /// level 6 harmonizer item, and the variables start empty.
        /// </summary>
        private void CreateNewGameAndSave(bool newCloudGame, Action callback)
        {
            if (newCloudGame)
            {
                _currentGameFileName = "DB_" + GetTimestamp();
            }

            Player = new Player("DiceRanger", Configuration.BaseSettings.PlayerBaseStatistics, new PresistantPlayerData());
            Player.Equipment[0] = new EquipmentItem(EquipmentItem.GetDiceRangerSkinName(), ItemType.add_harmonizer, ItemLevel.Lv6);
            Variables = new VariablesContainer(null);
            SaveGame(callback);
        }

        /// <summary>
        /// Serializes once, so Player and Variables must already be set. A local game writes the
        /// file synchronously and calls back. A cloud game encodes the text as UTF-8, opens the
        /// file (possibly from cache) and commits it; if opening fails, the status is shown and the
        /// callback still runs.
        /// </summary>
        public void SaveGame(Action callback)
        {
            string dataToSave = SerializeAndEncryptData();

            if (IsLocalGame)
            {
                System.IO.File.WriteAllText(GameVariables.SAVE_PATH, dataToSave);
                callback.Invoke();
            }
            else
            {
                byte[] savedData = Encoding.UTF8.GetBytes(dataToSave);

                OpenGameFromCloud(_currentGameFileName, (status, game) =>
                {
                    if (status == SavedGameRequestStatus.Success)
                    {
                        SaveGameToCloud(game, savedData, TotalTimePlayed, callback);
                    }
                    else
                    {
                        MessageManager.Instance.ShowDialogBox(status.ToString(), "ERROR7", DialogBox.Buttons.OkOnly, (_) => callback());
                    }
                });
            }
        }

        /// <summary>
        /// Takes a snapshot, writes it as indented JSON with ISO dates, then encrypts the text with
        /// DataCrypto.
        /// </summary>
        private string SerializeAndEncryptData()
        {
            PresistantData dataBeforeSave = PreparePresistantData();
            string serializedData = Newtonsoft.Json.JsonConvert.SerializeObject(dataBeforeSave, Newtonsoft.Json.Formatting.Indented, new Newtonsoft.Json.JsonConverter[] { new Newtonsoft.Json.Converters.IsoDateTimeConverter() });

            return DataCrypto.Encrypt(serializedData);
        }

        /// <summary>
        /// Null or empty input gives null. Text starting with '{' is parsed as plain JSON, so
        /// unencrypted saves still load. Anything else is decrypted first. Parse or decrypt errors
        /// reach the caller: LoadLocalGame quits, while LoadGameBackupData returns null.
        /// </summary>
        private PresistantData DecryptAndDeserializeData(string encryptedData)
        {
            if (string.IsNullOrEmpty(encryptedData))
                return null;

            if (encryptedData[0] == '{')
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<PresistantData>(encryptedData);
            }

            string json = DataCrypto.Decrypt(encryptedData);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<PresistantData>(json);
        }

        /// <summary>
        /// Builds a jagged array with the same difficulty, episode and battle shape that
        /// LoadProgressFromPresistantData reads back. The Date stamped here, in local time, is what
        /// the cloud load compares against the backup.
        /// </summary>
        private PresistantData PreparePresistantData()
        {
            BattleStatus[][][] statuses = new BattleStatus[DiceBreakerRules.NUMBER_OF_DIFICULTY_LEVELS][][];

            for (int d = 0; d < DiceBreakerRules.NUMBER_OF_DIFICULTY_LEVELS; d++)
            {
                statuses[d] = new BattleStatus[Configuration.Episodes[d].Length][];
                for (int e = 0; e < Configuration.Episodes[d].Length; e++)
                {
                    statuses[d][e] = new BattleStatus[Configuration.Episodes[d][e].Battles.Length];
                    for (int b = 0; b < Configuration.Episodes[d][e].Battles.Length; b++)
                    {
                        statuses[d][e][b] = Configuration.Episodes[d][e].Battles[b].Status;
                    }
                }
            }

            return new PresistantData()
            {
                Date = DateTime.Now,
                PlayerData = Player.GetPresistantData(),
                Statuses = statuses,
                Variables = Variables.GetDictionary(),
            };
        }

        /// <summary>
        /// Recomputes the opponent map from the battles' current statuses, for use after statuses
        /// change outside loading.
        /// </summary>
        public void UpdateOpponentsStatuses()
        {
            for (int d = 0; d < DiceBreakerRules.NUMBER_OF_DIFICULTY_LEVELS; d++)
            {
                for (int e = 0; e < Configuration.Episodes[d].Length; e++)
                {
                    for (int b = 0; b < Configuration.Episodes[d][e].Battles.Length; b++)
                    {
                        Battle battle = Configuration.Episodes[d][e].Battles[b];
                        UpdateOpponentStatus(battle);
                    }
                }
            }
        }

        /// <summary>
        /// An opponent is marked true only if this battle is Done, and a ContinueWidth opponent
        /// gets the same flag. If one opponent appears in several battles, the last battle visited
        /// wins: Done first and not Done later leaves false.
        /// </summary>
        private void UpdateOpponentStatus(Battle battle)
        {
            _opponentsStatus[battle.OpponentId] = battle.Status == BattleStatus.Done;
            if (battle.ContinueWidth != null)
            {
                _opponentsStatus[battle.ContinueWidth.OpponentId] = battle.Status == BattleStatus.Done;
            }
        }

        /// <summary>
        /// An unknown id returns false, since TryGetValue leaves the out value at its default.
        /// </summary>
        public bool GetOpponentStatus(string opponentId)
        {
            bool battleDone;
            _opponentsStatus.TryGetValue(opponentId, out battleDone);
            return battleDone;
        }

        /// <summary>
        /// True when the opponent returned by GetNextOpponentId fights in this episode at this
        /// difficulty.
        /// </summary>
        public bool IsNextEpisode(int episodeIndex, DificultyLevel dificultyLevel)
        {
            string nextOppenetId = GetNextOpponentId();
            for (int b = 0; b < Configuration.Episodes[(int)dificultyLevel][episodeIndex].Battles.Length; b++)
            {
                if (Configuration.Episodes[(int)dificultyLevel][episodeIndex].Battles[b].OpponentId == nextOppenetId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks OpponentsOrder and advances while the previous opponent is done. With order A, B,
        /// C: if A is done and B is not, it returns B; if A is not done, it returns A.
        /// OpponentsOrder must have at least one entry.
        /// </summary>
        public string GetNextOpponentId()
        {
            string opponentId = Configuration.OpponentsOrder[0];
            bool battleDone;
            for (int d = 1; d < Configuration.OpponentsOrder.Length; d++)
            {
                if (_opponentsStatus.TryGetValue(Configuration.OpponentsOrder[d - 1], out battleDone) && battleDone)
                {
                    opponentId = Configuration.OpponentsOrder[d];
                }
                else
                {
                    return opponentId;
                }
            }

            // Every earlier opponent is done, so only the last entry is checked for itself: done
            // gives null, meaning nothing is left.
            return GetOpponentStatus(opponentId) ? null : opponentId;
        }

        /// <summary>
        /// Deletes only the local save file, and only for a local game; in-memory progress is
        /// untouched. The callback always runs.
        /// </summary>
        public void RestartCurrentGame(Action callback)
        {
            if (IsLocalGame)
            {
                if (System.IO.File.Exists(GameVariables.SAVE_PATH))
                {
                    System.IO.File.Delete(GameVariables.SAVE_PATH);
                }
            }
            callback.Invoke();
        }

        /// <summary>
        /// For a local game, copies the backup over the save file if a backup exists. The callback
        /// always runs.
        /// </summary>
        public void RestoreCurrentGame(Action callback)
        {
            if (IsLocalGame)
            {
                if (System.IO.File.Exists(GameVariables.SAVE_BACKUP_PATH))
                {
                    System.IO.File.Copy(GameVariables.SAVE_BACKUP_PATH, GameVariables.SAVE_PATH, true);
                }
            }
            callback();
        }

        /// <summary>
        /// Copies the local save to SAVE_BACKUP_PATH, a different file from the per-cloud backup.
        /// Errors are swallowed, and finally makes sure the callback runs.
        /// </summary>
        public void BackupCurrentGame(Action callback)
        {
            try
            {
                if (IsLocalGame)
                {
                    if (System.IO.File.Exists(GameVariables.SAVE_PATH))
                    {
                        System.IO.File.Copy(GameVariables.SAVE_PATH, GameVariables.SAVE_BACKUP_PATH, true);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                callback();
            }

        }

        /// <summary>
        /// For cloud games only, writes an encrypted snapshot synchronously to the per-file backup
        /// that the cloud load compares against.
        /// </summary>
        public void SaveGameBackup()
        {
            if (!IsLocalGame)
            {
                string dataToSave = SerializeAndEncryptData();
                System.IO.File.WriteAllText(CloudSaveBackupPath, dataToSave);
            }
        }

        /// <summary>
        /// Returns null when the file is missing or when reading, decrypting or parsing throws.
        /// </summary>
        private PresistantData LoadGameBackupData()
        {
            if (System.IO.File.Exists(CloudSaveBackupPath))
            {
                try
                {
                    return DecryptAndDeserializeData(System.IO.File.ReadAllText(CloudSaveBackupPath));
                }
                catch (Exception)
                {
                }
            }

            return null;
        }
    }
}
