// Stand-in for the Unity engine's UI: not Unity, only the members the game's scripts and its host call.
// Nothing is drawn; a button is pressed by its host calling the script's CLICK_ handler.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";

        public Color color { get; set; } = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Toggle : Component
    {
        public bool isOn { get; set; }
    }
}
