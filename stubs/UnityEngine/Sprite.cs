// Stand-in for UnityEngine.Sprite (Unity engine): a blank image one world unit square (the stand-in has no art).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }

        public Bounds bounds
        {
            get
            {
                Bounds bounds = new Bounds();
                bounds.size = new Vector3(1f, 1f, 0f);
                return bounds;
            }
        }
    }
}
