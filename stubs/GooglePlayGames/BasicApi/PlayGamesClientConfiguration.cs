// Stand-in for GooglePlayGames.BasicApi.PlayGamesClientConfiguration (Google Play Games plugin): which services the game asks for.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private PlayGamesClientConfiguration _configuration;

            public Builder EnableSavedGames()
            {
                _configuration.EnableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return _configuration;
            }
        }
    }
}
