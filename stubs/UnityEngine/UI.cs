/*
 * Stand-in for the game engine's UI library (UnityEngine.UI: Text, Image, Toggle), its events
 * namespace (UnityEngine.Events) and the standard assets' Twirl image effect. Nothing is drawn:
 * the host prints the enabled Texts of active objects.
 */
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>A camera's twirl effect: only its angle and whether it is on.</summary>
    public class Twirl : UnityEngine.MonoBehaviour
    {
        public float angle;
    }
}
