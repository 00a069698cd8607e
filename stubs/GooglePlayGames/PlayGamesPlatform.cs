// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin, a service we cannot have): sign-in succeeds when StandIn.Settings.SignedInAccount names an account; saved games live in a folder on this machine.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly ISavedGameClient _savedGame;
        private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            _savedGame = configuration.EnableSavedGames ? new FolderSavedGameClient() : null;
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                }
                return _instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform(configuration);
        }

        // Makes Play Games the platform behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // null unless the configuration enabled saved games.
        public ISavedGameClient SavedGame
        {
            get { return _savedGame; }
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }
    }
}
