// Stand-in for UnityEngine.AudioClip (Unity engine): a silent clip whose audio data can be loaded and unloaded.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
            loadState = AudioDataLoadState.Unloaded;
        }

        public AudioDataLoadState loadState { get; private set; }

        public bool LoadAudioData()
        {
            loadState = AudioDataLoadState.Loaded;
            return true;
        }

        public bool UnloadAudioData()
        {
            loadState = AudioDataLoadState.Unloaded;
            return true;
        }
    }
}
