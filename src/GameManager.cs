/*
 * A singleton facade that the rest of the game calls instead of reaching into ProgressManager,
 * Resources or the network directly. Most getters read from ProgressManager.Instance.Progress,
 * either from its downloaded Configuration tables or from its Player, so those calls need progress
 * to be loaded first. Initialize drives startup in a fixed order: it waits for a network
 * connection, refreshes the JSON configuration files when the remote manifest version differs from
 * the one saved on disk, activates Google Play Games and then waits for progress to load. Asset
 * getters build folder paths from ids and load prefabs and sprites through Resources. The
 * remaining methods turn stats into localized display strings or pass save, restore and backup
 * requests on to ProgressManager.
 */
namespace RallaLia.DiceBreaker
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    using System.IO;
    using System.Collections;

    using Newtonsoft.Json;

    using GooglePlayGames;
    using GooglePlayGames.BasicApi;
    using UnityEngine.Advertisements;

    using Core;

    using DiceBreaker.Visual;

    /// <summary>
    /// Manager odpowiedzialny za komunikację pomiędzy dostępnymi systemami.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// This is a pass-through to the loaded progress. Each read goes through ProgressManager at
        /// the time of the call, so this class keeps no cached copy that could fall out of date.
        /// </summary>
        public VariablesContainer Variables
        {
            get
            {
                return ProgressManager.Instance.Progress.Variables;
            }
        }

        /// <summary>
        /// Both reads and writes go straight to ProgressManager. This class stores nothing of its
        /// own for the flag.
        /// </summary>
        public bool AutoSaveEnabled
        {
            get
            {
                return ProgressManager.Instance.AutoSaveEnabled;
            }

            set
            {
                ProgressManager.Instance.AutoSaveEnabled = value;
            }
        }

        /// <returns>
        /// Informację czy obecnie nie została podłączona żadna chmura danych.
        /// </returns>
        public bool IsLocalGame
        {
            get
            {
                return ProgressManager.Instance.Progress.IsLocalGame;
            }
        }

        #region Battle System
        /// <summary>
        /// Pobiera segmenty dla ataku z puli, która pasuje do wyniku.
        /// </summary>
        public HitSectionData[] GetAttackSectionsFor(int predictedResult)
        {
            // The pool comes from the downloaded configuration. Entries are checked in array
            // order, with bounds that are inclusive at both ends.
            var pool = ProgressManager.Instance.Progress.Configuration.AttackHitSections;

            for (int i = 0; i < pool.Length; i++)
            {
                // The first entry whose range contains the result wins, so with overlapping ranges
                // an earlier entry hides a later one. Example: with ranges 0–5 and 5–10, a
                // predicted result of 5 returns the sections of the first entry.
                if (pool[i].MinPoints <= predictedResult
                    && pool[i].MaxPoints >= predictedResult)
                {
                    // Returns the configured array itself, so a caller that edits its elements
                    // edits the configuration seen by later calls.
                    return pool[i].Sections;
                }
            }

            // Dla błędnych zakresów przydzielamy atakowi sekcjami 50% z przodu.
            HitSectionData[] result = { 
                new HitSectionData {
                    Position = 180f,
                    Width = 180f,
                    BonusPercentWidth = 0.5f
                }
            };

            // Reached when no entry covers the result, which includes an empty pool. A fresh
            // one-element array is built on every call.
            return result;
        }

        public float ClockHandCalibration
        {
            get
            {
                // Stored in PlayerPrefs under a fixed key rather than in the saved progress, so
                // the value belongs to the device. Until something is saved it reads as 0.
                return PlayerPrefs.GetFloat("CLOCK_HAND_CALIBRATION", 0f);
            }

            set
            {
                PlayerPrefs.SetFloat("CLOCK_HAND_CALIBRATION", value);
            }
        }

        /// <summary>
        /// Pobiera segmenty dla obrony.
        /// </summary>
        public HitSectionData[] GetDefensClockSections()
        {
            // Any non-empty configured array is returned as-is, as the shared configuration array.
            // Only an empty array falls through to the single default section built below.
            if (ProgressManager.Instance.Progress.Configuration.DefenseHitSections.Length > 0)
            {
                return ProgressManager.Instance.Progress.Configuration.DefenseHitSections;
            }

            // Dla brakujących zakresów przydzielamy obronie sekcjami 50% z przodu.
            HitSectionData[] result = { 
                new HitSectionData {
                    Position = 180f,
                    Width = 180f,
                    BonusPercentWidth = 0.5f
                }
            };

            // A new array is created on each call that falls through, so callers may change it
            // without affecting others.
            return result;
        }

        /// <summary>
        /// Pobiera ile punktów dodać grającemu za bycie w segmencie szczęścia.
        /// </summary>
        public int GetJudgmentClockBonus()
        {
            // Read from the configuration's BaseSettings on every call; nothing is cached here.
            return ProgressManager.Instance.Progress.Configuration.BaseSettings.JudgmentClockBonusValue;
        }

        /// <summary>
        /// Pobiera jak szybko domyślnie kręci się wskazówka w sekundach.
        /// </summary>
        public float GetJudgmentClockHandDefaultSpeed()
        {
            return ProgressManager.Instance.Progress.Configuration.BaseSettings.JudgmentClockHandBaseSpeed;
        }

        /// <summary>
        /// Pobiera informację o przeciwniku na podstawie jego unikalnego ID.
        /// </summary>
        public Opponent GetOpponent(string id)
        {
            // Looks the opponent up by id in the configured Opponents collection, so the id must
            // be one of its keys.
            return ProgressManager.Instance.Progress.Configuration.Opponents[id];
        }

        /// <summary>
        /// Maps total experience to a zero-based level index using LevelsIndexes. That array holds
        /// the experience threshold at which each level begins and must be in ascending order for
        /// the scan to be meaningful.
        /// </summary>
        public int GetPlayerLevelIndex(long experience)
        {
            var pool = ProgressManager.Instance.Progress.Configuration.LevelsIndexes;

            for (int i = 0; i < pool.Length; i++)
            {
                var index = pool[i];

                // The first threshold above the experience marks the next level, so the answer is
                // the index just before it. Example: with thresholds {0, 100, 250} and 120
                // experience, index 2 is the first above 120, so the result is 1.
                if (index > experience)
                {
                    return i - 1;
                }
            }

            // No threshold exceeds the experience, so the player is on the last level. With the
            // thresholds above, 300 experience gives 2.
            return pool.Length - 1;
        }

        /// <summary>
        /// Zwraca dane o poziomie gracza.
        /// </summary>
        /// <param name="experience">Obecna punkty exp nabite przez gracza.</param>
        public PlayerLevelData GetPlayerLevelData(long experience)
        {
            // The index from GetPlayerLevelIndex is also used to index PlayerLevels, so both
            // configuration arrays must list the same levels in the same order.
            var levelIndex = GetPlayerLevelIndex(experience);

            return ProgressManager.Instance.Progress.Configuration.PlayerLevels[levelIndex];
        }

        public PlayerLevelData GetPlayerNextLevelData(long experience)
        {
            var levelIndex = GetPlayerLevelIndex(experience);
            // Steps one level up, then the check below clamps the result at the end of
            // PlayerLevels.
            levelIndex++;

            var levels = ProgressManager.Instance.Progress.Configuration.PlayerLevels;

            if (levels.Length > levelIndex)
            {
                return levels[levelIndex];
            }
            else
            {
                // At the top level there is no next level, so the last level's data is returned,
                // the same as the current level. Example: with five levels and index 4, the next
                // index 5 is not below 5, so levels[4] comes back.
                return levels[levels.Length - 1];
            }
        }
        #endregion

        /// <summary>
        /// Set by DownloadConfigurationResource when any file fails, and read by
        /// DownloadConfiguration only after its whole loop has run. Because this is shared state,
        /// only one configuration download should run at a time.
        /// </summary>
        private bool _configurationDownloadFailed;

        /// <summary>
        /// Pobranie informacji o nowej wersji i uaktualnienie pamiętanych danych.
        /// </summary>
        private IEnumerator DownloadConfiguration()
        {
            // The using block disposes the WWW once the coroutine leaves it, whether it finishes
            // normally or through yield break.
            using (WWW www = new WWW(GameVariables.MANIFEST_URL))
            {
                // Yielding the WWW suspends the coroutine until the request completes.
                yield return www;

                // A failed or unfinished manifest request skips the update entirely. The
                // configuration files and manifest already on disk stay in place.
                if (www.isDone && String.IsNullOrEmpty(www.error))
                {
                    // The manifest carries the data version and, for each configuration resource,
                    // a name and a URI.
                    VersionManifest manifest = JsonConvert.DeserializeObject<VersionManifest>(www.text);

                    // Sprawdzamy czy nowa wersja danych jest inna niż obecna.
                    // Jak nie, to nie musimy niczego pobierać.
                    VersionManifest currentManifest = LoadManifest();

                    // LoadManifest returns null when the local manifest is missing or unreadable,
                    // and that case goes on to a full download.
                    if ((currentManifest != null) && (currentManifest.Version == manifest.Version))
                    {
                        yield break;
                    }

                    // Pobieramy wszystkie pliki z nowymi informacjami.
                    _configurationDownloadFailed = false;
                    // Resources are fetched one after another, because yielding each started
                    // coroutine waits for it to finish before the next begins. Files that succeed
                    // are written to disk even when a later one fails.
                    for (int i = 0; i < manifest.Resources.Length; i++)
                    {
                        yield return StartCoroutine(DownloadConfigurationResource(
                            manifest.Resources[i].Name,
                            manifest.Resources[i].Uri));
                    }

                    // Aktualizujemy manifest z wersją danych.
                    if (!_configurationDownloadFailed)
                    {
                        // The manifest is written only when every resource succeeded. After any
                        // failure the old version stays recorded, so the next start still sees a
                        // version mismatch and downloads all resources again.
                        SaveManifest(manifest);
                    }
                }
            }
        }

        private IEnumerator DownloadConfigurationResource(string name, string url)
        {
            // The resource name becomes the file name, so a resource named "levels" is stored as
            // "levels.json" under DATA_PATH.
            var fileName = name + ".json";

            // GameVariables.SEED_PARAM is appended to every resource URL. The manifest request is
            // sent without it.
            using (WWW www = new WWW(url + GameVariables.SEED_PARAM))
            {
                yield return www;

                if (www.isDone && String.IsNullOrEmpty(www.error))
                {
                    var path = GameVariables.DATA_PATH + fileName;

                    // Overwrites any earlier copy of the same file.
                    File.WriteAllText(path, www.text);
                }
                else
                {
                    // Only raises the shared flag. The loop in DownloadConfiguration carries on
                    // with the remaining resources.
                    _configurationDownloadFailed = true;
                }
            }
        }

        /// <summary>
        /// Ładuje informację o ostatniej wersji zapamiętanych danych.
        /// </summary>
        private VersionManifest LoadManifest()
        {
            // Any exception while reading or parsing, such as malformed JSON, is swallowed and
            // reported as null. That is the same result as a missing file, so callers cannot tell
            // the two apart.
            try
            {
                var fileName = "manifest";
                string json = string.Empty;

                var path = GameVariables.DATA_PATH + fileName + ".json";
                if (File.Exists(path))
                {
                    json = File.ReadAllText(path);
                }
                else
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<VersionManifest>(json);
            }
            catch (System.Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Aktualizuje informacje o obecnej wersji.
        /// </summary>
        private void SaveManifest(VersionManifest manifest)
        {
            var fileName = "manifest";
            // Written with indentation to the same manifest.json path that LoadManifest reads
            // back.
            string json = JsonConvert.SerializeObject(manifest, Formatting.Indented);

            var path = GameVariables.DATA_PATH + fileName + ".json";
            File.WriteAllText(path, json);
        }

        #region Episodes
        /// <summary>
        /// Pobiera kontekst walk dla danego epizodu.
        /// </summary>
        public BattleContext[] GetBattlesForEpisode(BattleSelectionScreenContext episodeCtx)
        {
            // Produces one BattleContext per battle, in the episode's own order, so index i of the
            // result matches battle i of the episode.
            var battles = episodeCtx.Episode.Battles;

            var ctx = new BattleContext[battles.Length];
            for (int i = 0; i < battles.Length; i++)
            {
                ctx[i] = new BattleContext { Battle = battles[i] };
            }

            return ctx;
        }

        /// <summary>
        /// Pobiera okładkę dla epizodu o danym ID.
        /// </summary>
        public Sprite GetEpisodeCoverSprite(Episode episode)
        {
            // The resource path is "Episodes", the episode Id and "cover", joined by
            // GameVariables.SEPARATOR. Resources.Load returns null when no sprite exists at that
            // path.
            var source = "Episodes" + GameVariables.SEPARATOR + episode.Id + GameVariables.SEPARATOR + "cover";
            return Resources.Load<Sprite>(source);
        }

        /// <summary>
        /// Pobiera tło dla epizodu o danym ID.
        /// </summary>
        public Sprite GetEpisodeBackgroundSprite(Episode episode)
        {
            // Uses the same folder layout as the cover, with "background" as the last segment.
            var source = "Episodes" + GameVariables.SEPARATOR + episode.Id + GameVariables.SEPARATOR + "background";
            return Resources.Load<Sprite>(source);
        }

        /// <summary>
        /// Zwraca poprawnie sformatowany tekst przedstawiający procent.
        /// </summary>
        public string GetEpisodeProgressString(float progress)
        {
            // The P1 format multiplies by 100 and keeps one decimal in the current culture, so
            // 0.256 is shown as roughly 25.6 %.
            return string.Format("{0:P1}", progress);
        }

        /// <summary>
        /// Zwraca poprawnie sformatowany tekst przedstawiający epoki.
        /// </summary>
        public string GetEpisodeNameString(Episode episode)
        {
            // The episode Id doubles as its localization key.
            return LocalizationManager.GetLocalizedString(episode.Id);
        }

        /// <summary>
        /// Zwraca poprawnie sformatowany tekst przedstawiający numer epoki.
        /// </summary>
        public string GetEpisodeNumberString(Episode episode)
        {
            // The localized format string receives the episode Index, converted by
            // ConversionHelper.ToRomanNumber, as its {0} argument.
            return string.Format(LocalizationManager.GetLocalizedString("EpisodeNumberFormat"),
                ConversionHelper.ToRomanNumber(episode.Index));
        }

        /// <summary>
        /// Zwraca poprawnie sformatowany tekst przedstawiający obecny poziom ukończenia.
        /// </summary>
        public string GetEpisodeProgressLabelString(float progress)
        {
            // Unlike GetEpisodeProgressString, this passes the raw value to a localized format, so
            // any percent formatting comes from that format string.
            return string.Format(LocalizationManager.GetLocalizedString("EpisodeProgressFormat"), progress);
        }

        /// <summary>
        /// Zwraca poprawnie sformatowany tekst przedstawiający level trudności.
        /// </summary>
        public string GetEpiodeLevelString(DificultyLevel dificultyLevel)
        {
            // The enum's underlying value is shifted by one for display, so a level stored as 0 is
            // shown as 1.
            return string.Format(LocalizationManager.GetLocalizedString("EpisodeLevelFormat"),
                (byte) dificultyLevel + 1);
        }
        #endregion

        /// <summary>
        /// Zwraca kontekst epizodów dla danego poziomu trudności.
        /// </summary>
        public EpisodeContext[] GetEpisodes(DificultyLevel dificulty)
        {
            // Episodes is indexed by the difficulty's byte value, so the configuration needs an
            // episode list for each difficulty value passed in.
            var pool = ProgressManager.Instance.Progress.Configuration.Episodes[(byte) dificulty];

            var container = new EpisodeContext[pool.Length];
            for (int i = 0; i < pool.Length; i++)
            {
                // Availability depends on earlier episodes being finished, while the hint comes
                // from the progress object's IsNextEpisode check. Both are computed for each
                // index.
                bool availability = GetEpisodeAvailability(i, dificulty);
                bool showHint = ProgressManager.Instance.Progress.IsNextEpisode(i, dificulty);

                // The result keeps the configuration order, so index i in the result is episode i
                // of that difficulty.
                container[i] = new EpisodeContext(pool[i], availability, showHint);
            }

            return container;
        }

        public DificultyLevelsContext GetDificultyLevels()
        {
            // The array length comes from NUMBER_OF_DIFICULTY_LEVELS, and the three slots below
            // are filled in Easy, Normal, Hard order.
            var container = new EpisodesContainer[DiceBreakerRules.NUMBER_OF_DIFICULTY_LEVELS];
            container[0] = GetEpisodesContext(DificultyLevel.Easy);
            container[1] = GetEpisodesContext(DificultyLevel.Normal);
            container[2] = GetEpisodesContext(DificultyLevel.Hard);

            return new DificultyLevelsContext(container);
        }

        private EpisodesContainer GetEpisodesContext(DificultyLevel dificulty)
        {
            return new EpisodesContainer(GetEpisodes(dificulty));
        }

        /// <summary>
        /// Sprawdza czy epizod z danego levelu jest dostępny.
        /// </summary>
        private bool GetEpisodeAvailability(int index, DificultyLevel dificultyLevel)
        {
            // The first Easy episode is open from the start.
            if (index == 0 && dificultyLevel == DificultyLevel.Easy)
                return true;

            // The first episode of a harder level unlocks only when the last episode of the level
            // below is fully done: Normal waits for Easy, and Hard waits for Normal.
            if (index == 0 && dificultyLevel == DificultyLevel.Normal)
                return GetEpisodeStatus(GetIndexOfLastEpisodeOnLevel(DificultyLevel.Easy), DificultyLevel.Easy) == BattleStatus.Done;

            if (index == 0 && dificultyLevel == DificultyLevel.Hard)
                return GetEpisodeStatus(GetIndexOfLastEpisodeOnLevel(DificultyLevel.Normal), DificultyLevel.Normal) == BattleStatus.Done;

            // Any later episode needs the previous episode on the same level to be done. Example:
            // index 3 on Hard requires every battle of episode 2 on Hard to be Done.
            return (GetEpisodeStatus(index - 1, dificultyLevel) == BattleStatus.Done);
        }

        private int GetIndexOfLastEpisodeOnLevel(DificultyLevel dificultyLevel)
        {
            var episodes = ProgressManager.Instance.Progress.Configuration.Episodes[(byte) dificultyLevel];
            return episodes.Length - 1;
        }

        private BattleStatus GetEpisodeStatus(int index, DificultyLevel dificultyLevel)
        {
            var episodes = ProgressManager.Instance.Progress.Configuration.Episodes[(byte) dificultyLevel];

            var episode = episodes[index];

            // Starts as true and ANDs in every battle, so an episode counts as Done only if all
            // its battles are Done. An episode with no battles counts as Done.
            bool isDone = true;
            for (int i = 0; i < episode.Battles.Length; i++)
            {
                isDone &= episode.Battles[i].Status == BattleStatus.Done;
            }

            // Any other mix of statuses is reported as Locked, so callers can tell only finished
            // episodes from unfinished ones.
            return isDone ? BattleStatus.Done : BattleStatus.Locked;
        }

        #region EquipmentSystem
        /// <summary>
        /// Zwraca w itemy, które znajdują się w boxie.
        /// </summary>
        public EquipmentItem[] GetItemsFromBox(DiceBoxSize size)
        {
            DiceBoxData boxData;

            // Any size other than Mega or Large, Small included, reads the small box data.
            switch (size)
            {
                case DiceBoxSize.Mega:
                    boxData = ProgressManager.Instance.Progress.Configuration.Diceboxes.MegaDicesBox;
                    break;
                case DiceBoxSize.Large:
                    boxData = ProgressManager.Instance.Progress.Configuration.Diceboxes.LargeDicesBox;
                    break;
                default:
                    boxData = ProgressManager.Instance.Progress.Configuration.Diceboxes.SmallDicesBox;
                    break;
            }

            // The array size follows the same choice of size as the data above. Every slot starts
            // as null until CreateItemsFromBox fills it.
            var items = size == DiceBoxSize.Mega ? new EquipmentItem[DiceBreakerRules.MEGA_BOX_SIZE]
                    : size == DiceBoxSize.Large ? new EquipmentItem[DiceBreakerRules.LARGE_BOX_SIZE]
                    : new EquipmentItem[DiceBreakerRules.SMALL_BOX_SIZE];

            // Fills the array in place, so the same array is returned below.
            CreateItemsFromBox(boxData, ref items);

            return items;
        }

        /// <summary>
        /// Zwraca gotowy prefab modelu kostki dla danej konfiguracji zapisanej w item.
        /// </summary>
        public GameObject GetItemModel(EquipmentItem item)
        {
            // A null item, such as an empty equipment slot, falls back to the model of the default
            // dice skin.
            if (item == null)
            {
                return Resources.Load<GameObject>("Dices" + GameVariables.SEPARATOR
                    + EquipmentItem.GetDefaultDiceSkinName() + GameVariables.SEPARATOR + "model");
            }

            // The path is "Dices", the item's Skin and "model", joined by SEPARATOR. An unknown
            // skin makes Resources.Load return null.
            return Resources.Load<GameObject>("Dices" + GameVariables.SEPARATOR
                + item.Skin + GameVariables.SEPARATOR + "model");
        }

        /// <summary>
        /// Zwraca ile kosztuje box danego rodzaju.
        /// </summary>
        public int GetBoxPrice(DiceBoxSize size)
        {
            switch (size)
            {
                case DiceBoxSize.Small:
                    // The price grows geometrically with the number of boxes of this size already
                    // bought. It is the base price times the modifier raised to that count,
                    // rounded to an integer. Example: base 100, modifier 1.1 and two purchases
                    // give 100 × 1.21 = 121.
                    return Mathf.RoundToInt(ProgressManager.Instance.Progress.Configuration.Diceboxes.SmallDicesBox.Price
                        * Mathf.Pow(ProgressManager.Instance.Progress.Configuration.BaseSettings.DiceBoxPriceModifire, 
                            ProgressManager.Instance.Progress.Player.PurchasedSmallBoxesCounter));

                // Large and Mega boxes keep their own purchase counters, so buying one size does
                // not raise the price of another.
                case DiceBoxSize.Large:
                    return Mathf.RoundToInt(ProgressManager.Instance.Progress.Configuration.Diceboxes.LargeDicesBox.Price
                        * Mathf.Pow(ProgressManager.Instance.Progress.Configuration.BaseSettings.DiceBoxPriceModifire,
                            ProgressManager.Instance.Progress.Player.PurchasedLargeBoxesCounter));

                case DiceBoxSize.Mega:
                    return Mathf.RoundToInt(ProgressManager.Instance.Progress.Configuration.Diceboxes.MegaDicesBox.Price
                        * Mathf.Pow(ProgressManager.Instance.Progress.Configuration.BaseSettings.DiceBoxPriceModifire,
                            ProgressManager.Instance.Progress.Player.PurchasedMegaBoxesCounter));

                default:
                    // Any size outside the three handled values costs 0.
                    return 0;
            }
        }
        #endregion

        public GameObject GetBattleBackground(string battleBackgroundId)
        {
            // Loads the prefab named by the id from the BattleBackgrounds folder. The result is
            // null when no such prefab exists.
            return Resources.Load<GameObject>("BattleBackgrounds" + GameVariables.SEPARATOR + battleBackgroundId);
        }

        /// <summary>
        /// Pobiera prefaba z postacią na miejsce walki.
        /// </summary>
        public GameObject GetCharacterBehaviour(string characterId)
        {
            // Character assets are looked up as "Characters", the id and a suffix, joined by
            // SEPARATOR. This getter, the avatar getter and the portrait getter differ only in
            // that last segment.
            return Resources.Load<GameObject>("Characters" + GameVariables.SEPARATOR + characterId 
                + GameVariables.SEPARATOR + "behaviour");
        }

        /// <summary>
        /// Pobranie informacji o nazwie konkretnej postaci po jej unikatowym identyfikatorze.
        /// </summary>
        public string GetCharacterNameString(string characterId)
        {
            // As with episodes, the character id is used directly as the localization key.
            return LocalizationManager.GetLocalizedString(characterId);
        }

        /// <summary>
        /// Pobranie avatara dla postaci na podstawie unikalnego indeksu.
        /// </summary>
        public Sprite GetCharacterAvatarSprite(string characterId)
        {
            return Resources.Load<Sprite>("Characters" + GameVariables.SEPARATOR + characterId 
                + GameVariables.SEPARATOR + "avatar");
        }

        /// <summary>
        /// Pobranie sformatowanego tekstowo czasu ataku obecnego postaci.
        /// </summary>
        public string GetPlayerAttackTimeString()
        {
            // AttackTime is printed as-is, followed by " s". Statistics are fetched again on each
            // request.
            return string.Format("{0} s", ProgressManager.Instance.Progress.Player.GetStatistics().AttackTime);
        }

        public GameObject GetPlayerBehaviour(string avatarId)
        {
            // A null or empty avatar id falls back to "DiceRanger". The name, avatar and portrait
            // getters use the same default, so the player's assets stay consistent.
            avatarId = string.IsNullOrEmpty(avatarId) ? "DiceRanger" : avatarId;
            return GetCharacterBehaviour(avatarId);
        }

        /// <summary>
        /// Pobranie imienia dla gracza na podstawie unikalnego indeksu.
        /// </summary>
        public string GetPlayerNameString(string avatarId)
        {
            avatarId = string.IsNullOrEmpty(avatarId) ? "DiceRanger" : avatarId;
            return LocalizationManager.GetLocalizedString(avatarId);
        }

        /// <summary>
        /// Pobranie avatara dla gracza na podstawie unikalnego indeksu.
        /// </summary>
        public Sprite GetPlayerAvatarSprite(string avatarId)
        {
            avatarId = string.IsNullOrEmpty(avatarId) ? "DiceRanger" : avatarId;
            return GetCharacterAvatarSprite(avatarId);
        }

        /// <summary>
        /// Pobranie sformatowanej informacji dla gracza o jego chance na szansę uderzenia krytycznego.
        /// </summary>
        public string GetPlayerCriticalDamageChanceString()
        {
            // Formatted as a percent with one decimal, so a chance of 0.05 shows as 5.0 %.
            return string.Format("{0:P1}", ProgressManager.Instance.Progress.Player.GetStatistics().CriticalDamageChance);
        }

        /// <summary>
        /// Pobranie informacji o obecnym damage gracza.
        /// </summary>
        public string GetPlayerDamageString()
        {
            var stats = ProgressManager.Instance.Progress.Player.GetStatistics();
            // Damage is printed with its default ToString formatting, without localization.
            return stats.Damage.ToString();
        }

        /// <summary>
        /// Pobranie sformatowanej informacji dla gracza o jego chance z obrony.
        /// </summary>
        public string GetPlayerDefenseChanceString()
        {
            // Uses the same percent format as the critical chance, so 0.125 shows as 12.5 %.
            return string.Format("{0:P1}", ProgressManager.Instance.Progress.Player.GetStatistics().DefenseChance);
        }

        /// <summary>
        /// Pobranie sformatowanej informacji dla gracza o jego doświadczeniu.
        /// </summary>
        public string GetPlayerExperienceString()
        {
            // Shows current experience against ExperienceForNextLevel, for example "120 / 250".
            return string.Format("{0} / {1}", ProgressManager.Instance.Progress.Player.Experience, 
                ProgressManager.Instance.Progress.Player.ExperienceForNextLevel);
        }

        /// <summary>
        /// Pobranie sformatowanej informacji dla gracza o jego poziomie.
        /// </summary>
        public string GetPlayerLevelString()
        {
            // LevelIndex is zero-based, so one is added for display.
            return String.Format(LocalizationManager.GetLocalizedString("PlayerLevelFormat"), 
                (ProgressManager.Instance.Progress.Player.LevelIndex + 1));
        }

        /// <summary>
        /// Pobranie informacji o obecnym życiu postaci.
        /// </summary>
        public string GetPlayerLifeString()
        {
            var stats = ProgressManager.Instance.Progress.Player.GetStatistics();
            return stats.Life.ToString();
        }

        #region Helpers
        private void CreateItemsFromBox(DiceBoxData boxData, ref EquipmentItem[] dices)
        {
            // Random.value lies in [0, 1] inclusive, so a chance of 1 always gives the extra dice.
            // Example: with ChanceToGetBlankDice at 0.3, a roll of 0.25 puts a blank dice in the
            // second-to-last slot.
            if (UnityEngine.Random.value <= boxData.ChanceToGetBlankDice)
            {
                // The blank dice takes the second-to-last slot and the skin dice the last slot, so
                // the array needs at least two slots. Each of the two chances is rolled
                // independently.
                dices[dices.Length - 2] = EquipmentItem.CreateBlankDice();
            }

            if (UnityEngine.Random.value <= boxData.ChanceToGetSkinDice)
            {
                dices[dices.Length - 1] = EquipmentItem.CreateSkinDice();
            }

            for (int i = 0; i < dices.Length; i++)
            {
                if (dices[i] == null)
                {
                    // Every slot still empty after the two rolls gets a random dice, so each slot
                    // holds an item when this returns.
                    dices[i] = EquipmentItem.CreateRandomDice();
                }
            }
        }
        #endregion

        /// <summary>
        /// Zwraca graczowi modele kostek do walki.
        /// </summary>
        public GameObject[] GetPlayerDicesPrefabs()
        {
            // Builds one prefab per equipment slot. Empty slots resolve to the default model
            // through GetItemModel.
            var prefabs = new GameObject[DiceBreakerRules.EQUIPMENT_SIZE];

            for (int i = 0; i < DiceBreakerRules.EQUIPMENT_SIZE; i++)
            {
                prefabs[i] = GetItemModel(ProgressManager.Instance.Progress.Player.Equipment[i]);
            }

            return prefabs;
        }

        /// <summary>
        /// Zwraca przeciwnikowi modele kostek do walki.
        /// </summary>
        public GameObject[] GetOpponentDicesPrefabs(string opponentId)
        {
            var prefabs = new GameObject[DiceBreakerRules.EQUIPMENT_SIZE];
            // The opponent's equipment fills slots from index 0 upward and must not be longer than
            // EQUIPMENT_SIZE.
            var opponent = GetOpponent(opponentId);

            for (int i = 0; i < opponent.Equipment.Length; i++)
            {
                prefabs[i] = GetItemModel(opponent.Equipment[i]);
            }

            for (int i = 0; i < DiceBreakerRules.EQUIPMENT_SIZE; i++)
            {
                // Slots past the end of the opponent's equipment, or whose model failed to load,
                // get the default dice model.
                if (prefabs[i] == null)
                {
                    prefabs[i] = GetItemModel(null);
                }
            }

            return prefabs;
        }

        /// <summary>
        /// Zwraca informację o aktualnym statusie walki - wygrana / przegrana.
        /// </summary>
        public bool GetOpponentStatus(string id)
        {
            // Before any progress exists, every opponent is reported as false instead of the call
            // failing on a null progress.
            if (ProgressManager.Instance.Progress == null)
            {
                return false;
            }

            return ProgressManager.Instance.Progress.GetOpponentStatus(id);
        }

        /// <summary>
        /// Aktualizuje status walki, statusy przeciwników i zapisuje postęp.
        /// </summary>
        public void UpdateProgressAndSave(Battle battle, BattleStatus status)
        {
            // Jak gracz przegrał walkę to nie zmieniamy tego co ma obecnie.
            if (battle.Status > status)
            {
                // Compares the enums' underlying values. A status below the stored one is ignored,
                // and then nothing is saved.
                return;
            }

            // A status equal to or above the stored one is written. Opponent statuses are
            // recalculated from the battles before TrySave, so the save includes both changes.
            battle.Status = status;
            ProgressManager.Instance.Progress.UpdateOpponentsStatuses();

            ProgressManager.Instance.TrySave();
        }

        /// <summary>
        /// Zapisuje grę.
        /// </summary>
        public void SaveGame()
        {
            ProgressManager.Instance.TrySave();
        }

        /// <summary>
        /// Restartuje obecną grę i ponownie ładuje postęp.
        /// </summary>
        public void RestartGameProgress(Action callback)
        {
            // The reset runs first, and only its completion callback reloads progress. The
            // caller's callback runs after that reload, so it sees the fresh state.
            ProgressManager.Instance.Progress.RestartCurrentGame(() => {
                ProgressManager.Instance.LoadProgress(callback);
            });
        }

        public void RestoreGameProgress(Action callback)
        {
            // Follows the same order as the restart: restore, then reload, then the caller's
            // callback.
            ProgressManager.Instance.Progress.RestoreCurrentGame(() => {
                ProgressManager.Instance.LoadProgress(callback);
            });
        }

        /// <summary>
        /// Tworzy kopię zapasową obecnej gry.
        /// </summary>
        public void BackupGameProgress(Action callback)
        {
            // The callback is handed straight to the progress object, and no reload follows a
            // backup.
            ProgressManager.Instance.Progress.BackupCurrentGame(callback);
        }

        public IEnumerator CheckInternetConnection(Action callback = null)
        {
            // If a network is reachable on entry, the whole wait is skipped and the callback runs
            // at once.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Remembers whether a screen transition was already covering, so that only a cover
                // started here is removed later.
                bool covered = ScreenTransitionManager.Instance.Phase == TransitionPhase.Covered
                    || ScreenTransitionManager.Instance.Phase == TransitionPhase.Covering;

                if (!covered)
                {
                    ScreenTransitionManager.Instance.Cover();
                }

                // Loops until a network becomes reachable. Each round shows the dialog, waits for
                // the player to press OK, then waits 5 seconds before checking again.
                while (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    bool redyToTryAgain = false;

                    MessageManager.Instance.ShowDialogBox(
                        message: LocalizationManager.GetLocalizedString("message_no_internet"),
                        title: LocalizationManager.GetLocalizedString("Error"),
                        type: DialogBox.Buttons.OkOnly,
                        callback: _ => 
                        { 
                            // Runs when the dialog is closed. The captured local variable lets the
                            // waiting loop below see the press.
                            redyToTryAgain = true; 
                        });

                    // Polls once per frame until the dialog's callback sets the flag.
                    while (!redyToTryAgain)
                    {
                        yield return null;
                    }
                    //wait for x seconds
                    yield return new WaitForSeconds(5.0f);
                }

                if (!covered)
                {
                    ScreenTransitionManager.Instance.Uncover();
                }
            }

            // Reached only once internetReachability is no longer NotReachable, so the
            // continuation never starts while that check still reports no network.
            if (callback != null)
            {
                callback();
            }
        }

        public void RequireInternetConnectionAndContinue(Action callback)
        {
            // Starts the check as a coroutine on this object and returns immediately. The callback
            // runs later, possibly many frames after this call.
            StartCoroutine(CheckInternetConnection(callback));
        }

        public IEnumerator Initialize()
        {
            // Localization is set up first because the no-internet dialog needs localized strings.
            LocalizationManager.Initialize();

            // Each yield on a started coroutine waits for it to finish. Configuration is therefore
            // downloaded only after a connection is seen, and Google Play starts only after the
            // download ends.
            yield return StartCoroutine(CheckInternetConnection());
            yield return StartCoroutine(DownloadConfiguration());
            InitializeGooglePlay();

            // LoadProgress reports completion through a callback, so a flag is polled each frame.
            // Initialize then finishes only after progress is loaded, which the getters reading
            // ProgressManager.Instance.Progress depend on.
            bool initializingProgress = true;
            ProgressManager.Instance.LoadProgress(() =>
            {
                initializingProgress = false;
            });
            while (initializingProgress)
            {
                yield return null;
            }

            yield break;
        }

        // Googleplay.
        private void InitializeGooglePlay()
        {
            // The client configuration enables saved games, and InitializeInstance runs before
            // Activate.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.DebugLogEnabled = false;

            // Activate makes Play Games the active platform behind Unity's Social API.
            PlayGamesPlatform.Activate();
        }

        /// <summary>
        /// Zwraca informację o wersji zapamiętanych danych.
        /// </summary>
        public string GetDataVersionString()
        {
            // Reads the manifest from disk on every call. A missing or unreadable file is shown as
            // "???".
            var manifest = LoadManifest();
            if (manifest == null)
            {
                return "???";
            }

            return manifest.Version;
        }

        /// <summary>
        /// Zwraca obiekt sprzedawcy zaprogramowany na okoliczność walki.
        /// </summary>
        public GameObject GetInBattleShopkeeper(string shopkeeperId)
        {
            // The path is "Shopkeepers", the id and "prefab", joined by SEPARATOR, and the result
            // is null if nothing is found there.
            return Resources.Load<GameObject>("Shopkeepers" + GameVariables.SEPARATOR
                + shopkeeperId + GameVariables.SEPARATOR + "prefab");
        }

        /// <summary>
        /// Zwraca portret do dymków w walce dla postaci gracza.
        /// </summary>
        public Sprite GetPlayerPortraitSprite(string avatarId)
        {
            // Uses the same "DiceRanger" fallback as the other player getters.
            avatarId = string.IsNullOrEmpty(avatarId) ? "DiceRanger" : avatarId;
            return GetCharacterPortraitSprite(avatarId);
        }

        /// <summary>
        /// Zwraca portret do dymków w walce dla danej postaci.
        /// </summary>
        public Sprite GetCharacterPortraitSprite(string characterId)
        {
            return Resources.Load<Sprite>("Characters" + GameVariables.SEPARATOR + characterId
                + GameVariables.SEPARATOR + "portrait");
        }

        #region Shop System
        /// <summary>
        /// Read from BaseSettings on every call, like the other tuning values below.
        /// </summary>
        public float GetMoreCashModifireValue()
        {
            return ProgressManager.Instance.Progress.Configuration.BaseSettings.GetMoreCashModifireValue;
        }

        /// <summary>
        /// Each modifier table is indexed by the item level's byte value, so every table must hold
        /// an entry for each level that is used. Values are read on each call, not cached.
        /// </summary>
        public float GetIncomeStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCOME_CHANCE_MODIFIRE_VALUE[(byte)itemLevel];
        }

        public float GetLifeStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.LIFE_MODIFIRE_VALUE[(byte)itemLevel];
        }

        public float GetAttackTimeStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.ATTACK_TIME_MODIFIRE_VALUE[(byte)itemLevel];
        }
        
        public float GetDefenseChanceStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DEFENSE_CHANCE_MODIFIRE_VALUE[(byte)itemLevel];
        }

        public float GetCriticalDamageChanceStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.CRITICAL_DAMAGE_CHANCE_MODIFIRE_VALUE[(byte)itemLevel];
        }

        public float GetDamageStatsModifireValue(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DAMAGE_MODIFIRE_VALUE[(byte)itemLevel];
        }

        public float GetPotionHealingAmount(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POTION_HEALING_AMOUNT[(byte)itemLevel];
        }

        public float GetPotionHealingSpeed(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POTION_HEALING_SPEED[(byte)itemLevel];
        }

        public float GetPotionDelay(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POTION_DELAY[(byte)itemLevel];
        }

        public float GetShieldDuration(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.SHIELD_DURATION[(byte)itemLevel];
        }

        public float GetSpecialAttackDelay(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.SPECIAL_ATTACK_DELAY[(byte)itemLevel];
        }

        public float GetSpecialAttackDamage(ItemLevel itemLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.SPECIAL_ATTACK_DAMAGE[(byte)itemLevel];
        }

        /// <summary>
        /// Duration getters return int and value getters return float. Matching pairs index their
        /// tables with the same item level.
        /// </summary>
        public float GetJudgmentClockHandSpeedModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE_VALUE[(byte)level];
        }

        public int GetJudgmentClockHandSpeedModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE_DURATION[(byte)level];
        }

        public int GetJudgmentClockHandDirectionModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.JUDGMENT_CLOCK_HAND_DIRECTION_MODIFIRE_DURATION[(byte)level];
        }

        public int GetJudgmentClockHandMotionModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.JUDGMENT_CLOCK_HAND_MOTION_MODIFIRE_DURATION[(byte)level];
        }

        public float GetDecreaseDamageModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_DAMAGE_MODIFIRE_VALUE[(byte)level];
        }

        public int GetDecreaseDamageModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_DAMAGE_MODIFIRE_DURATION[(byte)level];
        }

        public float GetDecreaseDefenseModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_DEFENSE_MODIFIRE_VALUE[(byte)level];
        }

        public int GetDecreaseDefenseModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_DEFENSE_MODIFIRE_DURATION[(byte)level];
        }

        public float GetDecreaseHitSectionsModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_HIT_SECTIONS_MODIFIRE_VALUE[(byte)level];
        }

        public int GetDecreaseHitSectionsModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.DECREASE_HIT_SECTIONS_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseAttackTimeModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_ATTACK_TIME_MODIFIRE_VALUE[(byte)level];
        }

        public int GetIncreaseAttackTimeModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_ATTACK_TIME_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseBonusHitSectionsModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_BONUS_HIT_SECTIONS_MODIFIRE_VALUE[(byte)level];
        }

        public int GetIncreaseBonusHitSectionsModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_BONUS_HIT_SECTIONS_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseCriticalDamageChanceModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_CRITICAL_DAMAGE_CHANCE_MODIFIRE_VALUE[(byte)level];
        }

        public int GetIncreaseCriticalDamageChanceModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_CRITICAL_DAMAGE_CHANCE_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseDamageModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_DAMAGE_MODIFIRE_VALUE[(byte)level];
        }

        public int GetIncreaseDamageModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_DAMAGE_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseDefenseChanceModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_DEFENSE_CHANCE_MODIFIRE_VALUE[(byte)level];
        }

        public int GetIncreaseDefenseChanceModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_DEFENSE_CHANCE_MODIFIRE_DURATION[(byte)level];
        }

        public float GetIncreaseInitiativeModifireValue(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.INCREASE_INITIATIVE_VALUE[(byte)level];
        }

        public int GetHarmonizerModifireDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.HARMONIZER_MODIFIRE_DURATION[(byte)level];
        }

        /// <summary>
        /// Poison chance, damage and duration come from three separate tables, each indexed by the
        /// same level value.
        /// </summary>
        public float GetPoisonChance(ItemLevel poisonLevel)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POISON_CHANCE[(byte)poisonLevel];
        }

        public float GetPoisonDamage(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POISON_DAMAGE[(byte)level];
        }

        public int GetPoisonDuration(ItemLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.Modifires.POISON_DURATION[(byte)level];
        }
        #endregion

        #region Shop Items
        /// <summary>
        /// Shop item getters return the configured arrays themselves, so every caller shares the
        /// same array instances.
        /// </summary>
        public ShopItemData[] GetIncreaseAttackTimeShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.INCREASE_ATTACK_TIME;
        }

        public ShopItemData[] GetIncreaseDamageShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.INCREASE_DAMAGE;
        }

        public ShopItemData[] GetIncreaseBonusHitSectionsShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.INCREASE_BONUS_HIT_SECTIONS;
        }

        public ShopItemData[] GetIncreaseCriticalDamageChanceShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.INCREASE_CRITICAL_DAMAGE_CHANCE;
        }

        public ShopItemData[] GetIncreaseDefenseChanceShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.INCREASE_DEFNSE_CHANCE;
        }

        public ShopItemData[] GetHarmonizerShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.HARMONIZER;
        }

        public ShopItemData[] GetPotionShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.POTION;
        }

        public ShopItemData[] GetShieldShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.SHIELD;
        }

        public ShopItemData[] GetSpecialAttackShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.SPECIAL_ATTACK;
        }

        public ShopItemData[] GetJudgmentClockHandSpeedModifireShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.JUDGMENT_CLOCK_HAND_SPEED_MODIFIRE;
        }

        public ShopItemData[] GetJudgmentClockHandDirectionModifireShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.JUDGMENT_CLOCK_HAND_DIRECTION_MODIFIRE;
        }

        public ShopItemData[] GetJudgmentClockHandMotionModifireShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.JUDGMENT_CLOCK_HAND_MOTION_MODIFIRE;
        }

        public ShopItemData[] GetDecreaseDamageShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.DECREASE_DAMAGE;
        }

        public ShopItemData[] GetDecreaseDefenseShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.DECREASE_DEFENSE_CHANCE;
        }

        public ShopItemData[] GetDecreaseHitSectionsShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.DECREASE_HIT_SECTIONS;
        }

        public ShopItemData[] GetPoisonShopItemData()
        {
            return ProgressManager.Instance.Progress.Configuration.ShopItems.POISON;
        }
        #endregion

        public bool IsNextOpponent(string id)
        {
            // Uses string equality against the progress's next opponent id. A null id matches only
            // when GetNextOpponentId also returns null.
            return ProgressManager.Instance.Progress.GetNextOpponentId() == id;
        }

        public float GetOpponentChanceToGetDiamondsModifire()
        {
            return ProgressManager.Instance.Progress.Configuration.BaseSettings.OpponentChanceToGetDiamondsModifire;
        }

        /// <summary>
        /// Read from BaseSettings on each call, like the diamonds modifier above.
        /// </summary>
        public float GetInitiativeRandomValue()
        {
            return ProgressManager.Instance.Progress.Configuration.BaseSettings.InitiativeRandomnesValue;
        }

        /// <summary>
        /// OpponentsSpecialsData holds one entry per difficulty, indexed by the level's byte value.
        /// Each getter below reads a single field of that entry.
        /// </summary>
        public float GetBandageTentacles_MinDelay(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].BandageTentacles_MinDelay;
        }

        public float GetBandageTentacles_MaxDelay(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].BandageTentacles_MaxDelay;
        }

        public float GetBandageTentacles_RotationSpeed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].BandageTentacles_RotationSpeed;
        }

        /// <summary>
        /// Count and hit getters that return int read integer fields of the same per-difficulty
        /// entry.
        /// </summary>
        public int GetBandageTentacles_Count(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].BandageTentacles_Count;
        }

        public float GetCutTarget_MinSwipeDistance(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].CutTarget_MinSwipeDistance;
        }

        public float GetCutTarget_MinVelocity(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].CutTarget_MinVelocity;
        }

        public float GetDiceBreakerGirlAttack_FireballHitDamageModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].DiceBreakerGirlAttack_FireballHitDamageModifire;
        }

        public float GetDiceBreakerGirlAttack_UseFireblallAttackWhenLifeIsLessThan(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].DiceBreakerGirlAttack_UseFireblallAttackWhenLifeIsLessThan;
        }

        public float GetDiceBreakerGirlAttack_UseMegaBlastAttackWhenLifeIsLessThan(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].DiceBreakerGirlAttack_UseMegaBlastAttackWhenLifeIsLessThan;
        }

        public int GetFakeDiceBreakerDefense_ProtectorHits(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FakeDiceBreakerDefense_ProtectorHits;
        }

        public float GetFatGuyAttack_SumoEmitRate(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FatGuyAttack_SumoEmitRate;
        }

        public int GetFatGuyAttack_MaxSumos(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FatGuyAttack_MaxSumos;
        }

        public float GetFatGuyDefense_ProtectorHits(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FatGuyDefense_ProtectorHits;
        }

        public float GetFireballsAttack_OpponentReloadTime(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FireballsAttack_OpponentReloadTime;
        }

        public float GetFireballsAttack_OpponentReloadTimeVariation(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FireballsAttack_OpponentReloadTimeVariation;
        }

        public float GetFireballsAttack_PlayerReloadTime(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FireballsAttack_PlayerReloadTime;
        }

        public float GetFlyingBullet_Speed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FlyingBullet_Speed;
        }

        public float GetLivingWall_Dump(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].LivingWall_Dump;
        }

        public float GetLivingWall_Acceleration(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].LivingWall_Acceleration;
        }

        public float GetLivingWall_Treshold(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].LivingWall_Treshold;
        }

        public float GetLivingWall_DisapearTreshold(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].LivingWall_DisapearTreshold;
        }

        public float GetLivingWall_SwipeWidth(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].LivingWall_SwipeWidth;
        }

        public float GetMasterOfPuppetsAttack_SkullEmitRate(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MasterOfPuppetsAttack_SkullEmitRate;
        }

        public float GetMasterOfPuppetsAttack_ChanceToEmitSecondSkull(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MasterOfPuppetsAttack_ChanceToEmitSecondSkull;
        }

        public float GetMasterOfPuppetsAttack_EmitCircleRadius(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MasterOfPuppetsAttack_EmitCircleRadius;
        }

        public float GetFlyingSkull_1_Speed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FlyingSkull_1_Speed;
        }

        public float GetFlyingSkull_2_Speed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FlyingSkull_2_Speed;
        }

        public float GetMasterOfPuppetsDefense_ProtectorHits(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MasterOfPuppetsDefense_ProtectorHits;
        }

        public float GetMegaBlastAttack_OpponentPowerPerSecond(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MegaBlastAttack_OpponentPowerPerSecond;
        }

        public float GetMegaBlastAttack_PlayerPower(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MegaBlastAttack_PlayerPower;
        }

        public float GetMegaBlastAttack_IntroAnimationDuration(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MegaBlastAttack_IntroAnimationDuration;
        }

        public float GetMegaLeaderAttack_BulletEmitRate(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MegaLeaderAttack_BulletEmitRate;
        }

        public float GetRocket_SwipeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].Rocket_SwipeModifire;
        }

        public float GetRocket_RocketSpeed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].Rocket_RocketSpeed;
        }

        public float GetSwipeSumo_FlyAwaySpeed(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].SwipeSumo_FlyAwaySpeed;
        }

        public float GetSwipeSumo_MinSwipeDistance(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].SwipeSumo_MinSwipeDistance;
        }

        public float GetSwipeSumo_MinVelocity(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].SwipeSumo_MinVelocity;
        }

        public float GetSwipeTarget_MinSwipeDistance(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].SwipeTarget_MinSwipeDistance;
        }

        public float GetSwipeTarget_MinVelocity(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].SwipeTarget_MinVelocity;
        }

        public float GetTetrahedronDefense_Modifire1(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].TetrahedronDefense_Modifire1;
        }

        public float GetTetrahedronDefense_Modifire2(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].TetrahedronDefense_Modifire2;
        }

        public float GetTetrahedronDefense_Modifire3(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].TetrahedronDefense_Modifire3;
        }

        public float GetTetrahedronDefense_Modifire4(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].TetrahedronDefense_Modifire4;
        }

        /// <summary>
        /// Returns the Player held by the loaded progress, fetched fresh through ProgressManager on
        /// each call.
        /// </summary>
        public Player GetPlayer()
        {
            return ProgressManager.Instance.Progress.Player;
        }

        /// <summary>
        /// Per-opponent attack time modifiers come from the same per-difficulty entry as the other
        /// special settings.
        /// </summary>
        public float GetMasterOfPuppets_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MasterOfPuppets_Attack_TimeModifire;
        }

        public float GetMegaLeader_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MegaLeader_Attack_TimeModifire;
        }

        public float GetFatGuy_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FatGuy_Attack_TimeModifire;
        }

        public float GetMadScientist_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].MadScientist_Attack_TimeModifire;
        }

        public float GetFakeDiceBreaker_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].FakeDiceBreaker_Attack_TimeModifire;
        }

        public float GetDiceBreakerGirl_Attack_TimeModifire(DificultyLevel level)
        {
            return ProgressManager.Instance.Progress.Configuration.OpponentsSpecialsData[(byte)level].DiceBreakerGirl_Attack_TimeModifire;
        }

        public void UploadGameSame()
        {
        }
    }
}
