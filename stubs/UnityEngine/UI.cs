// Stand-in for the Unity engine's UI, which can't be had here: Text and Image keep their values
// so that the host can print them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Font font;
        public int fontSize;
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }
}
