/*
 * Plays the assigned fall clip through the shared SoundManager when called.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using UnityEngine;

    public class CharacterSoundPlayer : MonoBehaviour
    {
        public AudioClip CLIP_FALL;

        public void OnCharacterFall()
        {
            Singleton<SoundManager>.Instance.PlaySFX(CLIP_FALL);
        }
    }
}
