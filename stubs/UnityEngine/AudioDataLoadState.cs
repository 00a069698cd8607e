// Stand-in for UnityEngine.AudioDataLoadState (Unity engine): how far a clip's audio data is loaded.
namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Unloaded,
        Loading,
        Loaded
    }
}
