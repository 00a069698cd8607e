/*
 * Lets the player's total attack time drive an aura's strength while the aura is enabled. On
 * enable it computes a shake level, a lightning emission rate and a glow colour from that time.
 * While enabled it requests the shake from BattleFxManager every frame, and on disable it clears
 * the shake level and the emission.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class AuraEffect : MonoBehaviour
    {
        public ParticleSystem LightingsParticles;
        public SpriteRenderer Glow;
        public Color GlowLowPower;
        public Color GlowHighPower;

        float _shakeIntensity;

        public void OnEnable()
        {
            // Without a battle the stored shake level keeps its previous value, which is 0
            // initially and after OnDisable.
            if (SingleSceneSingleton<BattleManager>.Instance == null)
                return;

            var battle = SingleSceneSingleton<BattleManager>.Instance;
            float totalAttackTime = battle.PlayerTurnData.GetTotalAttackTime();

            // Shake starts above 4 seconds. For example, 10 s gives (10 − 4) × 0.01 = 0.06.
            _shakeIntensity = (totalAttackTime > 4.0f) ? (totalAttackTime - 4.0f) * 0.01f : 0.0f;

            // Lightning begins past 5.5 s. For example, 10 s gives ceil(4.5) = 5, and 5 s gives
            // max(0, ceil(−0.5)) = 0.
            LightingsParticles.SetEmissionRate(Mathf.Max(0, Mathf.CeilToInt(totalAttackTime - 5.5f)));
            // Color.Lerp clamps its factor, so 4 s or less gives the low colour, 19 s or more
            // gives the high colour, and 10 s gives 40% of the way.
            Glow.color = Color.Lerp(GlowLowPower, GlowHighPower, (totalAttackTime - 4.0f) / 15.0f);
        }

        public void OnDisable()
        {
            _shakeIntensity = 0.0f;
            LightingsParticles.SetEmissionRate(0.0f);
        }

        public void Update()
        {
            if (SingleSceneSingleton<BattleFxManager>.Instance == null)
                return;

            // The request is repeated every frame because the manager decays the shake. This keeps
            // the shake from falling below the aura's level while the aura is enabled.
            SingleSceneSingleton<BattleFxManager>.Instance.ShakeCamera(_shakeIntensity);
        }
    }
}
