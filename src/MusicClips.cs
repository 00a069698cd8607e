/*
 * Shared music clip name, loaded through SoundManager.GetMusicClip from Resources.
 */
namespace RallaLia.DiceBreaker
{
	public static class MusicClips
	{
		public static readonly string INTRO = "intro";
	}
}
