// Stand-in for GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata (Google Play Games plugin): what is known about one saved game.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        TimeSpan TotalTimePlayed { get; }
    }
}
