/*
 * Detects horizontal swipes across this object and reports their signed speed through OnSwipe.
 * Once BattleManager has initialized, thresholds for the current difficulty are read from
 * GameManager, turned into pixels with the screen DPI, and the target is left disabled. Enable and
 * Disable only toggle a flag checked at drag start and end; the collider itself stays active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace RallaLia.DiceBreaker.Encounter
{
    [RequireComponent(typeof(Collider2D))]
    public class SwipeTarget : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        private const int MAX_POINTERS_COUNT = 1;
        private float _startTime;
        private float _pixelsMinSwipeDistance;
        private float _pixelsMinVelocity;
        /// <summary>
        /// Starts true, but GetConfiguration clears it, so swipes count only after an explicit
        /// Enable.
        /// </summary>
        private bool _enabled = true;

        public float MinSwipeDistance = 1.2f;
        public float MinVelocity = 5;

        public Action<float> OnSwipe = (_) => { };

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            MinSwipeDistance = Singleton<GameManager>.Instance.GetSwipeTarget_MinSwipeDistance(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            MinVelocity = Singleton<GameManager>.Instance.GetSwipeTarget_MinVelocity(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

            // For example, at 160 DPI a MinSwipeDistance of 1.2 becomes 192 px, capped at a
            // quarter of the screen width. Without a DPI value, 150 is assumed for velocity.
            if (QualityManager.DPI > 0)
            {
                _pixelsMinSwipeDistance = Mathf.Min(MinSwipeDistance * QualityManager.DPI, Screen.width / 4);
                _pixelsMinVelocity = MinVelocity * QualityManager.DPI;
            }
            else
            {
                _pixelsMinSwipeDistance = Screen.width / 4;
                _pixelsMinVelocity = MinVelocity * 150;
            }


            Disable();
        }

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (_enabled && eventData.pointerId < MAX_POINTERS_COUNT)
            {
                _startTime = Time.time;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (_enabled && eventData.pointerId < MAX_POINTERS_COUNT)
            {
                var time = Time.time - _startTime;
                // Only horizontal travel counts; it is positive to the right and negative to the
                // left.
                var cameraRelativeDistance = eventData.position.x - eventData.pressPosition.x;
                var velocity = cameraRelativeDistance / time;

                // Both tests use absolute values, so swipes either way qualify. The velocity is
                // passed on signed; for example, −400 px in 0.25 s reports −1600 px/s.
                if (Mathf.Abs(velocity) > _pixelsMinVelocity && Mathf.Abs(cameraRelativeDistance) > _pixelsMinSwipeDistance)
                {
                    OnSwipe(velocity);
                }
            }

        }

        /// <summary>
        /// Left empty because drag-begin and drag-end events need a drag handler on the same
        /// object.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }
    }
}
