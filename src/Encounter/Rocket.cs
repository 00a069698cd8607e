/*
 * Drives a rocket that climbs from a start to an end position while its collider is enabled.
 * Update advances a progress value at RocketSpeed per second, moving the rocket along the path and
 * raising its shake intensity. Upward drags push progress back. Speed and drag strength are read
 * from GameManager for the current difficulty once BattleManager has initialized, and the rocket
 * then starts disabled. When progress reaches 1, the rocket disables itself and raises
 * OnReachDestiny; Restart sets progress back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace RallaLia.DiceBreaker.Encounter
{
    public class Rocket : MonoBehaviour, IDragHandler
    {
        private const int MAX_POINTERS_COUNT = 1;

        public GameObject RocketObject;
        public ShakeIt RocketShaker;
        public float RocketSpeed;
        public float SwipeModifire;

        public float RocketShakeStartIntensity = 0.02f;
        public float RocketShakeEndIntensity = 0.2f;

        public Vector3 RocketStartPosition;
        public Vector3 RocketEndPosition;

        public Action OnReachDestiny = () => { };

        /// <summary>
        /// The 0-to-1 share of the climb. Drags can push it below zero; both Lerps clamp, so the
        /// rocket then rests at its start position.
        /// </summary>
        private float _rocketProgress;
        private Collider2D _collider2d;

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            RocketSpeed = Singleton<GameManager>.Instance.GetRocket_RocketSpeed(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            SwipeModifire = Singleton<GameManager>.Instance.GetRocket_SwipeModifire(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

            _collider2d = GetComponent<Collider2D>();
            Disable();
        }

        public void Enable()
        {
            _collider2d.enabled = true;
        }

        public void Disable()
        {
            _collider2d.enabled = false;
        }

        private void OnSwipe(float velocity)
        {
            _rocketProgress -= 0.1f;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.delta.y > 0)
            {
                // Only upward drags count, scaled by screen height. For example, a delta of 108 px
                // on a 1080 px screen with SwipeModifire 0.5 lowers progress by 0.05.
                _rocketProgress -= eventData.delta.y / Screen.height * SwipeModifire;
            }
        }

        public void Update()
        {
            // The collider's enabled state also acts as the running flag, so a disabled rocket
            // neither moves nor fires OnReachDestiny.
            if(_collider2d.enabled && _rocketProgress < 1)
            {
                _rocketProgress += Time.deltaTime * RocketSpeed;

                RocketShaker.Intensity = Mathf.Lerp(RocketShakeStartIntensity, RocketShakeEndIntensity, _rocketProgress);
                RocketObject.transform.localPosition = Vector3.Lerp(RocketStartPosition, RocketEndPosition, _rocketProgress);

                if(_rocketProgress >= 1)
                {
                    Disable();
                    OnReachDestiny();
                }
            }
        }

        public void Restart()
        {
            _rocketProgress = 0;
        }
    }
}
