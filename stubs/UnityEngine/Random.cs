// Stand-in for UnityEngine.Random (Unity engine): the game's random numbers, seedable (StandIn.Engine.Reset seeds it).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        // max is exclusive.
        public static int Range(int min, int max)
        {
            return max >= min ? min + _random.Next(max - min) : min - _random.Next(min - max);
        }

        public static float Range(float min, float max)
        {
            // Unity can return max from this range; NextDouble stays below 1, so max itself never
            // comes out here.
            return min + (max - min) * value;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do
                {
                    p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.magnitude > 1f);
                return p;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 p;
                do
                {
                    p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.magnitude > 1f);
                return p;
            }
        }
    }
}
