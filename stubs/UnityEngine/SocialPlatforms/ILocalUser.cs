// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity engine): the player signed in to the social platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
