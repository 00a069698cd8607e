/*
 * Scales this sprite so it covers the camera's view. The view is measured either from the
 * orthographic size or by projecting the screen corners to the sprite's depth. Awake caches the
 * renderer and falls back to Camera.main, and Start applies the size once, so later screen or
 * camera changes are not followed.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker
{
    public class FitSpriteToScreen : MonoBehaviour
    {

        public Camera CameraToFit;
        public bool keepAspect;

        SpriteRenderer spriteRenderer;

        public void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            if (!CameraToFit)
            {
                CameraToFit = Camera.main;
            }
        }
        void Start()
        {
            Resize();
        }

        /// <summary>
        /// Only localScale is written; position and rotation are left as they are.
        /// </summary>
        private void Resize()
        {
            // Reset the scale, or else we don't get a valid bounds
            transform.localScale = Vector3.one;

            // Get our sprite's dimensions in world space (without any scale applied)
            var mySprite = spriteRenderer.sprite;
            // Sprite.bounds is in the sprite's own units, ignoring the transform, so these are the
            // size at scale one.
            float myWidth = mySprite.bounds.size.x;
            float myHeight = mySprite.bounds.size.y;

            float worldScreenHeight, worldScreenWidth;
            // Orthographic example: orthographicSize 5 on a 1920x1080 screen gives height 10 and
            // width 10 / 1080 * 1920 ≈ 17.78 world units.
            if (CameraToFit.orthographic)
            {
                // Calculate the world size of our desired vertical fit
                worldScreenHeight = CameraToFit.orthographicSize * 2.0f;
                // Calculate how wide that will be at our aspect ratio
                worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
            }
            else
            {
                // The depth passed in is the camera-to-sprite distance along z, so the bottom-left
                // and top-right screen corners land in the sprite's plane and their difference is
                // the visible area there.
                Vector3 myPos = CameraToFit.ScreenToWorldPoint(new Vector3(0, 0, Mathf.Abs(CameraToFit.transform.position.z - transform.position.z)));
                Vector3 maxPos = CameraToFit.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Mathf.Abs(CameraToFit.transform.position.z - transform.position.z)));
                worldScreenHeight = Mathf.Abs(maxPos.y - myPos.y);
                worldScreenWidth = Mathf.Abs(maxPos.x - myPos.x);
            }

            Vector3 newScale = Vector3.one;
            // With keepAspect both axes get one factor, chosen from the sprite's shape: a taller
            // sprite fits the height and a wider sprite fits the width.
            if (keepAspect)
            {
                // A square sprite is scaled by the larger world dimension. For a 2x2 sprite in a
                // 17.78x10 view, both axes become 8.89, so it spills past the top and bottom.
                if (myWidth == myHeight)
                {
                    if (worldScreenWidth > worldScreenHeight)
                    {
                        newScale.y = worldScreenWidth / myWidth;
                        newScale.x = newScale.y;
                    }
                    else
                    {
                        newScale.x = worldScreenHeight / myHeight;
                        newScale.y = newScale.x;
                    }
                }
                else if (myWidth < myHeight)
                {
                    newScale.x = worldScreenHeight / myHeight;
                    newScale.y = newScale.x;
                }
                else
                {
                    newScale.y = worldScreenWidth / myWidth;
                    newScale.x = newScale.y;
                }
            }
            else
            {
                // Without keepAspect each axis is stretched on its own, e.g. a 2x2 sprite in
                // 17.78x10 gets scale 8.89 by 5.
                newScale.x = worldScreenWidth / myWidth;
                newScale.y = worldScreenHeight / myHeight;
            }
            transform.localScale = newScale;
        }
    }
}
