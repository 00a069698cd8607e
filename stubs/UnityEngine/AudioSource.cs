// Stand-in for UnityEngine.AudioSource (Unity engine): plays clips silently (there is no sound here) and keeps the playing state.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private AudioClip _clip;
        private float _volume = 1f;
        private bool _playing;
        private bool _paused;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // A new clip stops the one playing.
        public AudioClip clip
        {
            get { return _clip; }
            set
            {
                if (_clip != value)
                {
                    Stop();
                }
                _clip = value;
            }
        }

        // Clips have no length here, so a clip plays until stopped.
        public bool isPlaying
        {
            get { return _playing && !_paused; }
        }

        public void Play()
        {
            _playing = _clip != null && isActiveAndEnabled;
            _paused = false;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            _paused = _playing;
        }

        public void UnPause()
        {
            _paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
