/*
 * Central audio player with two music sources and one effects source. Music changes and crossfades
 * run as coroutines that take turns through the _busy flag: each one waits while the flag is set,
 * sets it, fades volumes at _fadeSpeed per second toward _maxMusicVolume, then clears it. Music
 * clips are loaded from Resources by name and cached. Volumes are saved to PlayerPrefs on each set
 * and restored in Start. The static helpers play fixed effect clips only when an instance exists.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

namespace RallaLia.DiceBreaker
{
	public class SoundManager : Singleton<SoundManager>
	{
		#region Player prefs keys

		private const string MUSIC_VOLUME_PREF = "MUSIC_VOLUME";
		private const string SFX_VOLUME_PREF = "SFX_VOLUME";

		#endregion

		#region Public variables

		public AudioClip CLIP_BUTTON;
		public AudioClip CLIP_BUTTON_START;
		public AudioClip CLIP_ON_BUY;
		public AudioClip CLIP_ITEM_SELECTED;
		public AudioClip CLIP_ITEM_DROP;
		public AudioClip CLIP_BOX_OPEN;
		public AudioClip CLIP_CANT_BUY;
		public AudioClip CLIP_CANT_FUSE;

		#endregion

		#region Variables

		[SerializeField]
		private AudioSource _musicSource;

		[SerializeField]
		private AudioSource _secondaryMusicSource;

		[SerializeField]
		private AudioSource _sfxSource;

		/// <summary>
		/// While set, a fade owns the music volumes: the MusicVolume setter then only records the
		/// new cap, which the running fade uses as its target.
		/// </summary>
		private bool _busy = false;

		/// <summary>
		/// Volume change per second; a full fade from 1 to 0 takes about one second.
		/// </summary>
		private float _fadeSpeed = 1f;
		private float _maxMusicVolume = 1f;

		// Maybe it is not the best way but fits our needs for now.
		private Dictionary<string, AudioClip> _musicClips = new Dictionary<string, AudioClip>();

		#endregion

		#region Static methods

		public static void PlayButtonClick()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_BUTTON);
			}
		}

		public static void PlayFuseButtonClick()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_BUTTON_START);
			}
		}

		public static void PlayStartButtonClick()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_BUTTON_START);
			}
		}

		public static void PlayOpenBoxSound()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_BOX_OPEN);
			}
		}

		public static void PlayBuyItemSound()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_ON_BUY);
			}
		}

		public static void PlayListItemSelectedSound()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_ITEM_SELECTED);
			}
		}

		public static void PlayEquipmentItemEndDragSound()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_ITEM_DROP);
			}
		}

		public static void PlayCantFuseButtonClick()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_CANT_FUSE);
			}
		}

		public static void PlayCantBuyItemSound()
		{
			if (Singleton<SoundManager>.Instance)
			{
				Singleton<SoundManager>.Instance.PlaySFX(Singleton<SoundManager>.Instance.CLIP_CANT_BUY);
			}
		}

		#endregion

		#region Properties

		public float MusicVolume
		{
			get
			{
				return this._maxMusicVolume;
			}
			set
			{
				this._maxMusicVolume = value;
				if (!this._busy) this._musicSource.volume = this._maxMusicVolume;
				PlayerPrefs.SetFloat(MUSIC_VOLUME_PREF, this._maxMusicVolume);
			}
		}

		public float SFXVolume
		{
			get
			{
				return this._sfxSource.volume;
			}
			set
			{
				this._sfxSource.volume = value;
				// Saves the value read back from the source rather than the raw input.
				PlayerPrefs.SetFloat(SFX_VOLUME_PREF, this._sfxSource.volume);
			}
		}

		#endregion

		#region Public methods

		public void PlayMusic(string clipName)
		{
			this.PlayMusic(GetMusicClip(clipName));
		}

		public void PlayMusic(string clipName, string secondaryClipName)
		{
			this.PlayMusic(GetMusicClip(clipName), GetMusicClip(secondaryClipName));
		}

		public void PlayMusic(AudioClip clip)
		{
			// Clips are compared by name, so asking for the playing track again does nothing. The
			// clip must not be null, because its name and load state are read.
			if (this._musicSource.clip == null || this._musicSource.clip.name != clip.name)
			{
				StartCoroutine(ChangeMusic(clip));
			}
		}

		public void PlayMusic(AudioClip clip, AudioClip secondaryClip, bool startFromSecondary = false)
		{
			// Restarts if either source is empty or either clip differs by name; both clips must
			// be non-null.
			if (this._musicSource.clip == null || this._musicSource.clip.name != clip.name ||
			    this._secondaryMusicSource.clip == null || this._secondaryMusicSource.clip.name != secondaryClip.name)
			{
				StartCoroutine(ChangeMusic(clip, secondaryClip, startFromSecondary));
			}
		}

		#endregion

		#region Messages

		public void Start()
		{
			// Defaults to full volume when nothing was saved.
			this.MusicVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME_PREF, 1f);
			this.SFXVolume = PlayerPrefs.GetFloat(SFX_VOLUME_PREF, 1f);
		}

		public void StopMusic()
		{
			this._musicSource.Stop();
			// With the data released and the clip cleared, the next PlayMusic call sees an empty
			// source and always starts ChangeMusic.
			if (this._musicSource.clip != null) this._musicSource.clip.UnloadAudioData();
			this._musicSource.clip = null;
		}

		public void PauseMusic()
		{
			this._musicSource.Pause();
		}

		public void ResumeMusic()
		{
			this._musicSource.UnPause();
		}

		public void PlaySFX(AudioClip clip)
		{
			this._sfxSource.PlayOneShot(clip);
		}

		public void PlaySFX(AudioClip[] clips)
		{
			// Random.Range with ints excludes the upper bound, so the index runs from 0 to
			// Length-1; an empty array makes clips[0] throw.
			AudioClip clip = clips[Random.Range(0, clips.Length)];
			this._sfxSource.PlayOneShot(clip);
		}

		#endregion

		#region Crossfades

		public void CrossFadeToPrimaryMusic()
		{
			StartCoroutine(CrossFadeAudioSources(_secondaryMusicSource, _musicSource));
		}

		public void CrossFadeToSecondaryMusic()
		{
			StartCoroutine(CrossFadeAudioSources(_musicSource, _secondaryMusicSource));
		}

		private IEnumerator CrossFadeAudioSources(AudioSource from, AudioSource to)
		{
			while (this._busy) yield return null;

			this._busy = true;
			// Both sources move at the same rate; with from at 1, to at 0 and a cap of 1, the swap
			// takes about a second. The assignments after the loop fix the exact end values.
			while (from.volume > 0f || to.volume < this._maxMusicVolume)
			{
				from.volume = Mathf.Max(0f, from.volume - Time.deltaTime * this._fadeSpeed);
				to.volume = Mathf.Min(this._maxMusicVolume, to.volume + Time.deltaTime * this._fadeSpeed);
				yield return null;
			}
			from.volume = 0f;
			to.volume = this._maxMusicVolume;
			this._busy = false;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Waits for the lock, then starts loading the new clips so loading overlaps the fade-out.
		/// It fades out and unloads whatever is playing, waits until loading ends, and starts both
		/// sources at zero volume. Only the chosen source fades in; the other keeps playing
		/// silently so a later crossfade can bring it up in sync.
		/// </summary>
		private IEnumerator ChangeMusic(AudioClip clip, AudioClip secondaryClip = null, bool startFromSecondary = false)
		{
			while (this._busy) yield return null;
			this._busy = true;

			// To improve performance.
			if (clip.loadState != AudioDataLoadState.Loaded)
			{
				clip.LoadAudioData();
			}
			if (secondaryClip != null && secondaryClip.loadState != AudioDataLoadState.Loaded)
			{
				secondaryClip.LoadAudioData();
			}

			if (this._musicSource.isPlaying || this._secondaryMusicSource.isPlaying)
			{
				// There is no clamp here; the loop ends once both volumes reach zero or below.
				while (this._musicSource.volume > 0f || this._secondaryMusicSource.volume > 0f)
				{
					this._musicSource.volume -= Time.deltaTime * this._fadeSpeed;
					this._secondaryMusicSource.volume -= Time.deltaTime * this._fadeSpeed;
					yield return null;
				}

				AudioClip oldClip = this._musicSource.clip;
				this._musicSource.clip = null;
				if (oldClip != null)
				{
					oldClip.UnloadAudioData();
				}
				AudioClip secondOldClip = _secondaryMusicSource.clip;
				_secondaryMusicSource.clip = null;
				if (secondOldClip != null)
				{
					secondOldClip.UnloadAudioData();
				}
			}
			// Set even when nothing was playing, so the fade-in always starts from silence.
			this._musicSource.volume = 0f;
			_secondaryMusicSource.volume = 0f;

			this._musicSource.Stop();
			this._secondaryMusicSource.Stop();

			// To improve performance.
			while (clip.loadState == AudioDataLoadState.Loading ||
			       (secondaryClip != null && secondaryClip.loadState == AudioDataLoadState.Loading))
			{
				yield return null;
			}

			// The wait above ends on any state other than Loading, so a clip that failed to load
			// is still assigned and played.
			this._musicSource.clip = clip;
			this._musicSource.Play();
			if (secondaryClip != null)
			{
				this._secondaryMusicSource.clip = secondaryClip;
				this._secondaryMusicSource.Play();
			}
			else
			{
				this._secondaryMusicSource.Stop();				// playonawake
				this._secondaryMusicSource.clip = null;
			}
			AudioSource defaultSource = startFromSecondary ? _secondaryMusicSource : _musicSource;
			while (defaultSource.volume < this._maxMusicVolume)
			{
				defaultSource.volume = Mathf.Min(this._maxMusicVolume, defaultSource.volume + Time.deltaTime * this._fadeSpeed);
				yield return null;
			}
			this._busy = false;
		}

		#endregion

		#region Public methods

		public AudioClip GetMusicClip(string name)
		{
			if (this._musicClips.ContainsKey(name))
			{
				return this._musicClips[name];
			}
			// A lookup that finds nothing is cached as null too, so a missing clip is not searched
			// for again. The path is Music, the shared SEPARATOR, then the name.
			this._musicClips[name] = Resources.Load<AudioClip>("Music" + RallaLia.DiceBreaker.Core.GameVariables.SEPARATOR + name);
			return this._musicClips[name];
		}

		#endregion
	}
}
