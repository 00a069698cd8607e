// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform (Unity engine): a sign-in service such as Google Play Games.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
