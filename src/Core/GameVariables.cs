/*
 * Shared constants for the game: tutorial and default player ids, preference keys, message keys,
 * die rotations, and file paths and content addresses composed on demand. The path and address
 * properties rebuild their strings on every read, so they follow the current persistent data
 * folder and app version.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public static class GameVariables
    {
        public const string TUTORIAL_1_ID = "tutorial_1";
        public const string TUTORIAL_2_ID = "tutorial_2";
        public const string TUTORIAL_3_ID = "tutorial_3";
        public const string PLAYER_DEFAULT_ID = "DiceRanger";

        /// <summary>
        /// Seven rotations built once when the class loads; the field is static but not readonly,
        /// so any code can swap the array or edit its elements at run time.
        /// </summary>
        public static Quaternion[] ValueRotations = new Quaternion[]{
                                                                        Quaternion.Euler(new Vector3(0,0,90)),
                                                                        Quaternion.Euler(new Vector3(270,90,0)),
                                                                        Quaternion.Euler(new Vector3(270,270,90)),
                                                                        Quaternion.Euler(new Vector3(270,180,0)),
                                                                        Quaternion.Euler(new Vector3(270,270,0)),
                                                                        Quaternion.Euler(new Vector3(0,180,90)),
                                                                        Quaternion.Euler(new Vector3(30,30,30))
                                                                    };


        public const string CLOCK_HAND_CALIBRATION_PREF = "CLOCK_HAND_CALIBRATION";
        public const string LAST_SELECTED_EPISODE = "LAST_SELECTED_EPISODE";


        public const string ASSET_BUNDLES_URL = "https://game-content.example/assets/";

        public const string ERROR = "Error";
        public const string MESSAGE_NO_INTERNET_CONNECTION = "message_no_internet";

        public static readonly float TEXT_REVEALING_SPEED = .02f;

        public static readonly char SEPARATOR = '/';

        /// <summary>
        /// Each path joins the persistent data folder and a file name with SEPARATOR.
        /// </summary>
        public static string LOG_PATH { get { return Application.persistentDataPath + SEPARATOR + "log.json"; } }
        public static string SAVE_PATH { get { return Application.persistentDataPath + SEPARATOR + "save.json"; } }
        public static string SAVE_BACKUP_PATH { get { return Application.persistentDataPath + SEPARATOR + "save.bak"; } }
        public static string CLOUD_SAVE_BACKUP_PATH { get { return Application.persistentDataPath + SEPARATOR + "cloud_save.bak"; } }
        /// <summary>
        /// Ends with the separator, so callers append a file name directly.
        /// </summary>
        public static string DATA_PATH { get { return Application.persistentDataPath + SEPARATOR; } }

        /// <summary>
        /// Builds a query parameter with a random integer from 0 to 99999, drawn anew on every
        /// read.
        /// </summary>
        public static string SEED_PARAM { get { return "?seed=" + UnityEngine.Random.Range(0, 100000); } }

        /// <summary>
        /// Combines the app version with a fresh SEED_PARAM, so two reads usually give different
        /// strings.
        /// </summary>
        public static string MANIFEST_URL { get { return "https://game-content.example/configdata/" + Application.version + SEED_PARAM; } }
    }
}
