// Stand-in for the Unity engine (UnityEngine): Input, Touch, TouchPhase and KeyCode; the host sets each frame's input.
using System.Collections.Generic;

namespace UnityEngine {
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }

    public struct Touch {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;

        public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }
    }

    public static class Input {
        static Touch[] frameTouches = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0, -1, 0);

        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

        // Host side (stand-in only).
        public static void SetTouches(params Touch[] touches) { frameTouches = touches ?? new Touch[0]; }
        public static void KeyDown(KeyCode key) { keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { keysUp.Add(key); }

        public static void MouseDown(int button, Vector3 position) {
            mouseDown[button] = true;
            mousePosition = position;
        }

        public static void MouseUp(int button, Vector3 position) {
            mouseUp[button] = true;
            mousePosition = position;
        }

        internal static void EndFrame() {
            frameTouches = new Touch[0];
            keysDown.Clear();
            keysUp.Clear();
            System.Array.Clear(mouseDown);
            System.Array.Clear(mouseUp);
        }

        internal static void Reset() {
            EndFrame();
            mousePosition = Vector3.zero;
            acceleration = new Vector3(0, -1, 0);
        }
    }
}
