// Stand-in for Unity's UI (UnityEngine.UI): the text, image and button parts that the scripts set.
// Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
