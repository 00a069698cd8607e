/*
 * Loads the game configuration from balance.json into this object, then reads episodes and
 * opponents from their own files and derives lookups from them. LoadGameData must run before the
 * derived fields are read, and IsInitialized turns true only at its end, so a failed read leaves
 * it false. It also stamps each episode and battle with the difficulty of its outer array and
 * lists the opponents in story order.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using RallaLia.DiceBreaker.Core.Presistance;

namespace RallaLia.DiceBreaker.Core
{
    // The game configuration: the files that GameManager.DownloadConfiguration saved
    // (balance.json, episodes.json, opponents.json).
    public class BalanceData
    {
        public AttackHitSectionsRange[] AttackHitSections;
        public HitSectionData[] DefenseHitSections;
        public BaseSettingsData BaseSettings;
        public PlayerLevelData[] PlayerLevels;
        public DiceboxesData Diceboxes;
        public ModifiresData Modifires;
        public ShopItemsData ShopItems;
        public OpponentSpecialsData[] OpponentsSpecialsData;

        /// <summary>
        /// The experience value of each player level, in level order, copied from PlayerLevels.
        /// </summary>
        public long[] LevelsIndexes;
        /// <summary>
        /// The first index is the difficulty level, the second the episode within it.
        /// </summary>
        public Episode[][] Episodes;
        public Dictionary<string, Opponent> Opponents;
        public string[] OpponentsOrder;

        public bool IsInitialized { get; private set; }

        public void LoadGameData()
        {
            // PopulateObject fills this instance's fields from balance.json instead of creating a
            // new object.
            JsonConvert.PopulateObject(File.ReadAllText(GameVariables.DATA_PATH + "balance.json"), this);
            Episodes = JsonConvert.DeserializeObject<Episode[][]>(File.ReadAllText(GameVariables.DATA_PATH + "episodes.json"));
            OpponentData[] opponents = JsonConvert.DeserializeObject<OpponentData[]>(File.ReadAllText(GameVariables.DATA_PATH + "opponents.json"));

            LevelsIndexes = new long[PlayerLevels.Length];
            for (int i = 0; i < PlayerLevels.Length; i++)
            {
                LevelsIndexes[i] = PlayerLevels[i].Experience;
            }

            Opponents = new Dictionary<string, Opponent>();
            for (int i = 0; i < opponents.Length; i++)
            {
                // Keyed by opponent Id; a later entry with the same Id replaces an earlier one.
                Opponents[opponents[i].Id] = new Opponent(opponents[i], PresistantItemData.ToItems(opponents[i].Equipment));
            }

            // The story order: levels, episodes and battles as they come, each continued battle after its first part.
            List<string> order = new List<string>();
            for (int d = 0; d < Episodes.Length; d++)
            {
                for (int e = 0; e < Episodes[d].Length; e++)
                {
                    // The outer index becomes the difficulty, so episodes in Episodes[1] get
                    // (DificultyLevel)1.
                    Episodes[d][e].Dificulty = (DificultyLevel)d;
                    for (int b = 0; b < Episodes[d][e].Battles.Length; b++)
                    {
                        // Follows the ContinueWidth chain, so a battle A continued by B and then C
                        // adds three entries: A, B, C.
                        for (Battle battle = Episodes[d][e].Battles[b]; battle != null; battle = battle.ContinueWidth)
                        {
                            battle.Dificulty = (DificultyLevel)d;
                            order.Add(battle.OpponentId);
                        }
                    }
                }
            }
            OpponentsOrder = order.ToArray();

            IsInitialized = true;
        }
    }
}
