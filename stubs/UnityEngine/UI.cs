// A stand-in for the Unity engine: the UI components that the game's scripts use. They hold their
// values and draw nothing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
