// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a scrolled view; 0 is the bottom, 1 the top.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        private float _verticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            set { _verticalNormalizedPosition = value; }
        }
    }
}
