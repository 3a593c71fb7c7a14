// Stand-in for Unity's uGUI (UnityEngine.UI): Image, Text and Button hold their values; there is
// no drawing.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float _fillAmount = 1f;
        public Sprite sprite;
        public Color color = Color.white;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Behaviour
    {
        string _text = "";

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    public class Button : Behaviour
    {
    }
}
