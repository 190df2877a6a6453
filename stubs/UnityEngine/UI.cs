/*
 * Stand-in for the Unity engine's UI: images and texts that keep their state for the player to show.
 */
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Transform rectTransform => transform;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
