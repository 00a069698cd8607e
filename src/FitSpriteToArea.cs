using UnityEngine;

namespace RallaLia.DiceBreaker
{
    /// <summary>
    /// Scales and centres the sprite once, at Start, to fill the screen rectangle from Min to Max.
    /// Both are given as fractions of the screen size, so Min (0,0) and Max (1,0.5) give the lower
    /// half.
    /// </summary>
    public class FitSpriteToArea : MonoBehaviour
    {

        public Camera CameraToFit;
        public bool keepAspect;

        SpriteRenderer spriteRenderer;

        public Vector2 Min;
        public Vector2 Max;

            public void Awake()
        {
            if (!CameraToFit)
            {
                CameraToFit = Camera.main;
            }
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        void Start()
        {
            Resize(keepAspect);
        }


        private void Resize(bool keepAspect)
        {
            // Reset the scale, or else we don't get a valid bounds
            transform.localScale = Vector3.one;

            // Get our renderer's dimensions in world space (1 x 1 without any scale applied)
            float myWidth = spriteRenderer.bounds.size.x;
            float myHeight = spriteRenderer.bounds.size.y;

            // Calculate our initial position, will be 0;0 unless we specify a camera-relative anchor
            Vector3 myPos = CameraToFit.ScreenToWorldPoint(new Vector3(Screen.width * Min.x, Screen.height * Min.y, Mathf.Abs(CameraToFit.transform.position.z - transform.position.z)));
            // The depth is the z distance from the camera to the sprite, so a perspective camera
            // maps the corners onto the sprite's own plane.
            Vector3 maxPos = CameraToFit.ScreenToWorldPoint(new Vector3(Screen.width * Max.x, Screen.height * Max.y, Mathf.Abs(CameraToFit.transform.position.z - transform.position.z)));

            float worldScreenHeight = Mathf.Abs(maxPos.y - myPos.y);
            float worldScreenWidth = Mathf.Abs(maxPos.x - myPos.x);

            // Scale our sprite so that it exactly matches the screen in world space.

            Vector3 newScale = Vector3.one;
            // If maintaining Aspect, we need to determine which dimension is closest to filling the screen
            if (keepAspect)
            {
                // Takes the larger ratio so the area is covered. Example: an area 10x4 and a
                // sprite 2x2 give ratios 5 and 2, so the scale is 5 and the height overflows.
                if (worldScreenWidth / myWidth > worldScreenHeight / myHeight)
                {
                    newScale.x = worldScreenWidth / myWidth;
                    newScale.y = newScale.x;
                }
                else
                {
                    newScale.y = worldScreenHeight / myHeight;
                    newScale.x = newScale.y;
                }
            }
            // Everything else is easy
            else
            {
                newScale.x = worldScreenWidth / myWidth;
                newScale.y = worldScreenHeight / myHeight;
            }

            //do not stretch if rotated ±90°
            if(transform.rotation.eulerAngles.z % 180f < 135f && transform.rotation.eulerAngles.z % 180f > 45f)
            {
                // Between 45° and 135° (mod 180) the local axes lie across the screen axes, so the
                // x and y scales are swapped.
                transform.localScale = new Vector3(newScale.y, newScale.x, newScale.z);
            }
            else
            {
                transform.localScale = newScale;
            }

            // Set our position to the center of the area by default.
            transform.position = new Vector3((maxPos.x + myPos.x) / 2f, (maxPos.y + myPos.y) / 2f, transform.position.z);
        }
    }
}
