// Stand-in for admob.AdPosition (Admob plugin): where on the screen a banner goes.
namespace admob
{
    public class AdPosition
    {
        public const int TOP_CENTER = 2;
    }
}
