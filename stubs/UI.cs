/*
 * Stand-in for Unity's UI (UnityEngine.UI) and for the namespaces that the game's scripts import:
 * not Unity. Texts, images, the slider and buttons only hold their state; the host clicks a
 * button by calling UIManager's method of that name.
 */
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;
        public Color color = Color.white;

        /// <summary>Stays within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Slider : Component
    {
        float current;

        /// <summary>Stays within 0..1.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
    }

    public class Button : Component { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The game imports this namespace and calls nothing in it.</summary>
    public static class SceneManager { }
}
