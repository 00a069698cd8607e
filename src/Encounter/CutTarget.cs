/*
 * Detects a fast, long swipe over its collider. On drag end it checks pixel distance and speed,
 * places a pooled cut effect at the swipe's midpoint rotated to its direction, and raises OnCut.
 * The thresholds come from the difficulty settings and are scaled by QualityManager.DPI into
 * pixels. The collider starts disabled after configuration, and swipes only register between
 * Enable and Disable.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using RallaLia.DiceBreaker.Visual;
    using UnityEngine;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(Collider2D))]
    public class CutTarget : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IEventSystemHandler
    {
        /// <summary>
        /// Only pointer IDs below this are accepted: the mouse buttons (negative IDs) and the first
        /// touch (ID 0).
        /// </summary>
        private const int MAX_POINTERS_COUNT = 1;
        /// <summary>
        /// Both values are scaled by QualityManager.DPI in GetConfiguration, so they are per-DPI
        /// units rather than pixels.
        /// </summary>
        public float MinSwipeDistance = 1.2f;
        public float MinVelocity = 5;
        public Action OnCut = delegate
        {
        };

        public GameObject CutEffectPrefab;

        private ObjectPool<CutEffect> _cutEffectPool;
        private float _startTime;
        private float _pixelsMinSwipeDistance;
        private float _pixelsMinVelocity;
        private Collider2D _collider2d;
        private bool _enabled = true;

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            MinSwipeDistance = Singleton<GameManager>.Instance.GetCutTarget_MinSwipeDistance(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            MinVelocity = Singleton<GameManager>.Instance.GetCutTarget_MinVelocity(SingleSceneSingleton<BattleManager>.Instance.Dificulty);

            // Pool built from CutEffectPrefab with 10 as its starting size.
            this._cutEffectPool = new ObjectPool<CutEffect>(CutEffectPrefab, 10, null, null);
            this._collider2d = GetComponent<Collider2D>();
            if (QualityManager.DPI > 0)
            {
                // Example: 1.2 × 300 DPI = 360 px, capped at a quarter of the screen width
                // (integer division), so 270 px on a 1080 px screen.
                this._pixelsMinSwipeDistance = Mathf.Min(MinSwipeDistance * QualityManager.DPI, Screen.width / 4);
                this._pixelsMinVelocity = MinVelocity * QualityManager.DPI;
            }
            else
            {
                // Fallback when DPI is not positive: a quarter of the screen width, and a fixed
                // 150 multiplier for velocity.
                this._pixelsMinSwipeDistance = Screen.width / 4;
                this._pixelsMinVelocity = MinVelocity * 150;
            }

            // Disabled right after setup, so no cut registers until Enable is called.
            Disable();
        }

        public void ShowCutEffect(Vector3 position, float rotationZ)
        {
            CutEffect cut = this._cutEffectPool.GetInstance();

            // Keeps the pooled instance's own Z depth and takes only X and Y from the swipe.
            float z = cut.transform.position.z;
            Vector3 aux = position;
            aux.z = z;
            cut.transform.position = aux;

            // Only the Z angle is replaced; the instance keeps its X and Y rotation.
            Vector3 localRotation = cut.transform.localRotation.eulerAngles;
            localRotation.z = rotationZ;
            cut.transform.localRotation = Quaternion.Euler(localRotation);

            cut.gameObject.SetActive(true);
        }

        public void Enable()
        {
            this._collider2d.enabled = true;
        }

        public void Disable()
        {
            this._collider2d.enabled = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.pointerId < MAX_POINTERS_COUNT)
            {
                this._startTime = Time.time;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (_enabled && eventData.pointerId < MAX_POINTERS_COUNT)
            {
                // Speed is screen pixels per second since OnBeginDrag. For example, 400 px in 0.1
                // s gives 4000 px/s, which passes a 1500 px/s threshold (5 × 300 DPI).
                var swipeTime = Time.time - this._startTime;
                var swipeDistance = (eventData.position - eventData.pressPosition);
                var swipeVelocity = swipeDistance.magnitude / swipeTime;

                if (Mathf.Abs(swipeVelocity) > this._pixelsMinVelocity && swipeDistance.magnitude > _pixelsMinSwipeDistance)
                {
                    var rightVector = Vector3.right;
                    var inputDirection = eventData.pointerCurrentRaycast.worldPosition - eventData.pointerPressRaycast.worldPosition;
                    // Vector3.Angle is unsigned (0 to 180). The Z of the cross product with right
                    // equals the direction's Y, so downward swipes get a negative angle; for
                    // example, a swipe down and to the right at 45° gives -45.
                    var side = Vector3.Cross(rightVector, inputDirection).z < 0 ? -1 : 1;
                    ShowCutEffect((eventData.pointerPressRaycast.worldPosition + eventData.pointerCurrentRaycast.worldPosition) / 2, side * Vector3.Angle(rightVector, inputDirection));
                    OnCut();
                }
            }
        }

        /// <summary>
        /// Left empty, but Unity only sends begin and end drag events to an object that also
        /// handles IDragHandler.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }
    }
}
