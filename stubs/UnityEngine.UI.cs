// Stand-in for Unity's UI (UnityEngine.UI): the text, image and button state that the scripts set;
// nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// A label
    /// </summary>
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    /// <summary>
    /// A picture
    /// </summary>
    public class Image : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A button; the host presses it by calling the script's method
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
    }
}
