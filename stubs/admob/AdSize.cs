// Stand-in for admob.AdSize (Admob plugin): the size of a banner in dp.
namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        private AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
