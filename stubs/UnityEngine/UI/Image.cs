// Stand-in for UnityEngine.UI.Image (Unity UI): a sprite on a canvas.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float _fillAmount = 1f;
        internal bool fillSet;          // the screen shows the fill of the images the game fills

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                _fillAmount = Mathf.Clamp01(value);
                fillSet = true;
            }
        }

        // Would size the rectangle to the sprite's pixels; nothing is laid out here.
        public void SetNativeSize()
        {
        }
    }
}
