// Stand-in for UnityEngine.UI.Graphic, Image and Text: UI elements that hold a colour, a sprite with a
// fill amount, or a text.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class Image : Graphic
    {
        private Sprite _sprite;
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
