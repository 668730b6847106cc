// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI; nothing is drawn, the last label is kept.
namespace UnityEngine {
    public static class GUI {
        public static string lastLabel;

        public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; }
    }

    public class GUIStyle {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState {
        public Color textColor;
    }
}
