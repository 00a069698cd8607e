/*
 * Coordinates a set of BandageTentacle objects. It spins each tentacle's parent pivot and, after
 * random delays, starts attacks on tentacles that are not Busy. Delays, rotation speed and attacks
 * per wave come from GameManager for the battle difficulty once BattleManager has initialized.
 * That configuration step also collects the pivots that Update rotates.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using UnityEngine;

    public class BandageTentacles : MonoBehaviour
    {
        public float MaxDelay = 1;
        public float MinDelay = 0;
        public float RotationSpeed = 5;
        public int Count = 1;
        public BandageTentacle[] Tentacles;

        private Transform[] _tentaclesPivotsTransforms;
        private float _elapsedTime;
        /// <summary>
        /// The first wave fires after 0.1 s; later delays are drawn from MinDelay to MaxDelay.
        /// </summary>
        private float _randomDelay = 0.1f;

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            this.MinDelay = Singleton<GameManager>.Instance.GetBandageTentacles_MinDelay(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.MaxDelay = Singleton<GameManager>.Instance.GetBandageTentacles_MaxDelay(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.RotationSpeed = Singleton<GameManager>.Instance.GetBandageTentacles_RotationSpeed(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            this.Count = Singleton<GameManager>.Instance.GetBandageTentacles_Count(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

            this._tentaclesPivotsTransforms = new Transform[Tentacles.Length];
            for (int i = 0; i < Tentacles.Length; i++)
            {
                _tentaclesPivotsTransforms[i] = Tentacles[i].transform.parent;
            }
        }

        public void Update()
        {
            for (int i = 0; i < _tentaclesPivotsTransforms.Length; i++)
            {
                // Rotates around the local Z axis by RotationSpeed degrees per second; at 5 that
                // is one full turn in 72 s.
                _tentaclesPivotsTransforms[i].Rotate(0, 0, RotationSpeed * Time.deltaTime, Space.Self);
            }

            _elapsedTime += Time.deltaTime;
            if (_elapsedTime > _randomDelay)
            {
                _elapsedTime = 0;
                _randomDelay = UnityEngine.Random.Range(MinDelay, MaxDelay);
                PerformAttack();
            }
        }

        private void PerformAttack()
        {
            // Tries Count times. A tentacle starting its attack becomes Busy, so it is not picked
            // again in the same wave, and tries that find no free tentacle are skipped.
            for (int i = 0; i < Count; i++)
            {
                var tentacle = GetNotBusyTentacle();
                // Unity's object-to-bool conversion is false for a null result.
                if (tentacle)
                {
                    tentacle.PerformAttack();
                }
            }
        }

        private BandageTentacle GetNotBusyTentacle()
        {
            BandageTentacle tentacle = null;

            // Makes up to three random picks (the integer Random.Range excludes its maximum), then
            // scans from index 0, and returns null if every tentacle is Busy.
            for (int i = 0; i < 3; i++)
            {
                var rand = UnityEngine.Random.Range(0, Tentacles.Length);
                if (!Tentacles[rand].Busy)
                {
                    tentacle = Tentacles[rand];
                    break;
                }
            }

            if (tentacle == null)
            {
                for (int i = 0; i < Tentacles.Length; i++)
                {
                    if (!Tentacles[i].Busy)
                    {
                        tentacle = Tentacles[i];
                        break;
                    }
                }
            }

            return tentacle;
        }
    }
}
