/*
 * Circular UI option for one dice value. Clicks register only inside the CircleCollider2D radius
 * around the pivot, and a click reports Value through OnSelected. Update swaps the Image sprite
 * every frame to match IsSelected, which the owner sets.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
     
namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(CircleCollider2D))]
    public class DesiredDiceValueSelectable : MonoBehaviour, ICanvasRaycastFilter, IPointerClickHandler
    {
        private RectTransform rectTransform;
        private CircleCollider2D colider;
        private Image image;

        public Sprite SelectedSprite;
        public Sprite UnselectedSprite;
        public bool IsSelected;
        public DiceValue Value;

        public System.Action<DiceValue> OnSelected;

        public void Awake()
        {
            image = GetComponent<Image>();
            rectTransform = (RectTransform)transform;
            colider = GetComponent<CircleCollider2D>();
        }

        public void Update()
        {
            if (IsSelected)
            {
                image.sprite = SelectedSprite;
            }
            else
            {
                image.sprite = UnselectedSprite;
            }
        }

        /// <summary>
        /// Converts the screen point into the RectTransform's local space and accepts it if it lies
        /// strictly within the collider radius of the local origin. With radius 50, local (30, 40)
        /// is exactly 50 away and is rejected. The collider's offset is not applied.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            Vector2 local;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out local);

            return Vector2.Distance(local, Vector2.zero) < colider.radius;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // OnSelected must be assigned before a click arrives; DiceDesiredValue assigns it in
            // InitializeOnAwake.
            OnSelected(Value);
        }
    }
}
