// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of what a canvas draws; nothing is drawn here.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
