// Stand-in for UnityEngine.UI.Text (Unity UI): a text label (StandIn.Pointer.PrintScreen shows it).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }
}
