// Stand-in for UnityEngine.TextAsset (Unity engine): a text file loaded by Resources.Load or from an asset bundle.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string _text = "";

        internal TextAsset()
        {
        }

        internal TextAsset(string name, string text)
        {
            this.name = name;
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }
    }
}
