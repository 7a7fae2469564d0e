// Stand-in for UnityEngine.TextAsset: a text file asset, e.g. one the host registers for Resources.Load.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }
    }
}
