// Stand-in for UnityEngine.SpriteRenderer (Unity engine): draws a sprite in the world.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public SpriteRenderer()
        {
            color = Color.white;
        }

        public Sprite sprite { get; set; }

        public Color color { get; set; }

        internal override Vector3 ContentSize
        {
            get { return sprite != null ? sprite.bounds.size : Vector3.zero; }
        }
    }
}
