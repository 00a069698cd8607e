// Stand-in for UnityEngine.UI.Image (Unity UI): a sprite on a canvas.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        // Would size the rectangle to the sprite's pixels; nothing is laid out here.
        public void SetNativeSize()
        {
        }
    }
}
