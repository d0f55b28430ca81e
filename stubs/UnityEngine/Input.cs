// Stand-in for the Unity engine: keys, cursor, screen and the immediate-mode GUI. The host presses
// keys and clicks through Engine.
namespace UnityEngine
{
    public enum KeyCode { B, E, M, Q, T, X, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKey(string name) => System.Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class GUI
    {
        public static Color contentColor = Color.white;
        public static void Label(Rect position, string text) => Engine.drawn.Add($"Label {position} \"{text}\"");
        /// <summary>True when the host's click this frame lies inside the rect.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.drawn.Add($"Button {position} \"{text}\"");
            return Engine.click is Vector2 p && position.Contains(p);
        }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>The value of an Input System action, built by the host.</summary>
    public class InputValue
    {
        readonly object value;
        public InputValue(object value) { this.value = value; }
        public T Get<T>() where T : struct => value is T t ? t : default;
    }
}
