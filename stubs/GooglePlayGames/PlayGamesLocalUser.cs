// Stand-in for GooglePlayGames.PlayGamesLocalUser (Google Play Games plugin): the player; signing in succeeds when StandIn.Settings.SignedInAccount names an account.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            callback(!string.IsNullOrEmpty(StandIn.Settings.SignedInAccount));
        }
    }
}
