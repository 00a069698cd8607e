// Settings of the engine stand-in (not Unity API): the phone's folders, network, account and language, from environment variables.
using System;
using System.IO;

namespace StandIn
{
    public static class Settings
    {
        public static string PersistentDataPath;
        public static string InternetFolder;
        public static bool Offline;
        public static string SignedInAccount;
        public static string SavedGamesFolder;
        public static UnityEngine.SystemLanguage Language;

        static Settings()
        {
            PersistentDataPath = Variable("DICEBREAKER_DATA", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DiceBreaker"));
            InternetFolder = Variable("DICEBREAKER_INTERNET", Path.Combine(AppContext.BaseDirectory, "server"));
            Offline = Variable("DICEBREAKER_OFFLINE", "") == "1";
            SignedInAccount = Environment.GetEnvironmentVariable("DICEBREAKER_ACCOUNT");
            SavedGamesFolder = Variable("DICEBREAKER_SAVED_GAMES", Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PersistentDataPath)), "DiceBreaker-PlayGames"));
            Language = (UnityEngine.SystemLanguage)Enum.Parse(typeof(UnityEngine.SystemLanguage), Variable("DICEBREAKER_LANGUAGE", "English"), true);
        }

        private static string Variable(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
