/*
 * A pooled sumo figure that drops in and can be flicked away. StartFalling slides it from a
 * randomized start to its destination over about one second, enables its collider near the end and
 * raises OnFallDown. A drag that ends moving upward fast and far enough, in pixels derived from
 * screen DPI, raises OnSwipeOut and sends it flying along the swipe. It keeps flying until the
 * FlyAway loop ends, then returns to its pool. Thresholds and speed come from GameManager for the
 * current difficulty after BattleManager initializes. Cleanup resets position, collider and
 * animation for reuse.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections;

namespace RallaLia.DiceBreaker.Encounter
{
    public class SwipeSumo : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, PoolObjectInstance<SwipeSumo>
    {
        /// <summary>
        /// Only pointer id 0 is handled, so a second touch cannot start or finish a swipe.
        /// </summary>
        private static int MAX_POINTERS_COUNT = 1;

        public float FlyAwaySpeed = 50;
        public float MinSwipeDistance = 0.2f;
        public float MinVelocity = 2;

        private Collider2D _collider2d;
        private Animator _animator;

        public AudioClip CLIP_SUMO_FALL;
        public Vector3 DestinatioPosition;
        public Vector3 StartPosition;
        private float _startTime;
        private float _pixelsMinSwipeDistance;
        private float _pixelsMinVelocity;

        /// <summary>
        /// The animator parameter hash is computed once and shared by all instances.
        /// </summary>
        private static int HIT_HASH = Animator.StringToHash("HIT");

        public Action OnSwipeOut = () => { };
        public Action OnFallDown = () => { };

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            FlyAwaySpeed = Singleton<GameManager>.Instance.GetSwipeSumo_FlyAwaySpeed(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            MinSwipeDistance = Singleton<GameManager>.Instance.GetSwipeSumo_MinSwipeDistance(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            MinVelocity = Singleton<GameManager>.Instance.GetSwipeSumo_MinVelocity(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

            _animator = GetComponent<Animator>();

            _collider2d = GetComponent<Collider2D>();

            // DPI turns inch thresholds into pixels. For example, 0.2 × 326 gives about 65 px,
            // capped at a quarter of the screen width. With unknown DPI, a quarter width and 150
            // DPI are assumed.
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
            _collider2d.enabled = true;
        }

        public void Disable()
        {
            _collider2d.enabled = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.pointerId < MAX_POINTERS_COUNT)
            {
                _startTime = Time.time;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.pointerId < MAX_POINTERS_COUNT)
            {
                // Time since OnBeginDrag; the press-to-release vector gives the distance.
                var time = Time.time - _startTime;
                var vector = eventData.position - eventData.pressPosition;
                var velocity = vector.magnitude / time;

                // A positive y means the finger moved up the screen. For example, 300 px in 0.2 s
                // is 1500 px/s, which must beat MinVelocity × DPI, and 300 px must exceed the
                // distance threshold.
                if (vector.y > 0 && Mathf.Abs(velocity) > _pixelsMinVelocity && vector.magnitude > _pixelsMinSwipeDistance)
                {
                    // The flight direction runs from the world point first hit by the press to the
                    // release point in world space.
                    var worldPoint = Camera.main.ScreenToWorldPoint(eventData.position);
                    Vector3 direction = worldPoint - eventData.pointerPressRaycast.worldPosition;

                    StartCoroutine(FlyAway(direction.normalized));
                }
            }
        }

        public void StartFalling()
        {
            var customFallStart = StartPosition;
            // The integer Range overloads exclude the maximum, so z is lowered by 0 to 9 and the
            // height is a whole number from 6 to 11.
            customFallStart.z -= UnityEngine.Random.Range(0, 10);
            customFallStart.y = UnityEngine.Random.Range(6, 12);

            var customFallDestination = DestinatioPosition;
            // The destination shares the start's height and depth, so the fall moves only along x.
            customFallDestination.z = customFallStart.z;
            customFallDestination.y = customFallStart.y;

            StartCoroutine(FallDown(customFallStart, customFallDestination));
        }

        private IEnumerator FallDown(Vector3 start, Vector3 destination)
        {
            float lerp = 0;

            _animator.SetBool(HIT_HASH, false);

            while (lerp < 1)
            {
                // Adding raw frame time makes the slide last about one second.
                lerp += Time.deltaTime;

                this.transform.localPosition = Vector3.Lerp(start, destination, lerp);

                // The sumo becomes swipeable during the last tenth of its slide, before it has
                // fully landed.
                if(lerp > 0.9f)
                {
                    Enable();
                }

                yield return null;
            }

            Enable();
            OnFallDown();
            SoundManager.Instance.PlaySFX(CLIP_SUMO_FALL);

        }


        private IEnumerator FlyAway(Vector3 direction)
        {
            // Disabling first makes a single swipe trigger only one flight.
            Disable();
            OnSwipeOut();
            direction.z = 0;

            _animator.SetBool(HIT_HASH, true);

            // Swiped away from the side it came in from, it flies as far as its start position is.
            Vector3 flightStart = transform.localPosition;
            while (transform.localPosition.x < StartPosition.x && (direction.x > 0f || Vector3.Distance(flightStart, transform.localPosition) < Vector3.Distance(flightStart, StartPosition)))
            {
                // Movement is applied to the world position, while the loop condition reads the
                // local position.
                transform.position += direction * Time.deltaTime * FlyAwaySpeed;
                yield return null;
            }

            // Returns the instance to the pool that owns it.
            Pool.ReturnInstance(this);
        }

        /// <summary>
        /// Set by the pool that owns this instance; FlyAway returns the sumo to it.
        /// </summary>
        public ObjectPool<SwipeSumo> Pool { get; set; }

        public void Cleanup()
        {
            transform.localPosition = StartPosition;
            Disable();
            _animator.SetBool(HIT_HASH, false);
        }

        /// <summary>
        /// Left empty; Unity delivers begin- and end-drag events only to an object that also
        /// handles drag.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }
    }
}
