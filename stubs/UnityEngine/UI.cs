// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems): uGUI components; nothing is drawn.
namespace UnityEngine {
    public enum TextAnchor {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
    }

    public class Text : Graphic {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class RawImage : Graphic {
        public Texture texture;
    }

    public class Selectable : Behaviour {
        public bool interactable = true;
        Image targetImage;

        public Image image {
            // With no image set, this stub falls back to an Image on the same object, while Unity
            // returns only its assigned target graphic as an Image.
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }
    }

    public class Button : Selectable { }

    public class InputField : Selectable {
        public string text = "";
    }

    public class CanvasScaler : Behaviour {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : Behaviour {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        void OnEnable() { current = this; }

        void OnDisable() { if (ReferenceEquals(current, this)) current = null; }
    }
}
