/*
 * A pooled super attack effect whose public methods shake the camera, scaled by the player's
 * special attack item level, and play the super attack sound. Cleanup rebinds its Animator so a
 * reused instance replays from its default state.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class SuperAttackEffect : MonoBehaviour, PoolObjectInstance<SuperAttackEffect>
    {
        public AudioClip CLIP_SUPER_ATTACK;

        public void ReturnToPool()
        {
            Pool.ReturnInstance(this);
        }

        public void StartShakeCamera()
        {
            // Intensity grows by 15% per item level: level 0 gives 1.0, level 2 gives 1.3225, and
            // level 5 gives about 2.01.
            float shakeIntensity = Mathf.Pow(1.15f, (float)SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.GetLevelOfItemType(Core.ItemType.add_special_attack));
            // ShakeCamera keeps the larger value, so a stronger shake that is already running is
            // not reduced.
            SingleSceneSingleton<BattleFxManager>.Instance.ShakeCamera(shakeIntensity);
        }

        public void PlaySuperAttackSound()
        {
            Singleton<SoundManager>.Instance.PlaySFX(CLIP_SUPER_ATTACK);
        }

        public ObjectPool<SuperAttackEffect> Pool { get; set; }

        public void Cleanup()
        {
            GetComponent<Animator>().Rebind();
        }
    }
}
