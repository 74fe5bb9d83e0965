// A stand-in for Unity's UnityEngine.UI, TextMeshPro (TMPro) and the Input System, not Unity itself:
// only what the scripts use.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public bool raycastTarget { get; set; } = true;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.InputSystem
{
    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }

    public class Vector2Control
    {
        /// <summary>
        /// Stand-in only: where the example puts the pointer.
        /// </summary>
        public Vector2 value;

        public Vector2 ReadValue() => value;
    }
}
