// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI; nothing is drawn.
namespace UnityEngine {
    public static class GUI {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUIStyle {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState {
        public Color textColor;
    }
}
