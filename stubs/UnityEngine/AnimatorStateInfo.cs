// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): which state an animator is in and how far (1 = one run through).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int shortNameHash, float normalizedTime) : this()
        {
            this.shortNameHash = shortNameHash;
            this.normalizedTime = normalizedTime;
        }

        public int shortNameHash { get; private set; }

        public float normalizedTime { get; private set; }
    }
}
