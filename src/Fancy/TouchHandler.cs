/*
 * Shared base for gesture recognizers: each subclass implements CheckInput, callers drive it
 * through HandleInputUpdate, and recognized gestures are reported through touchHandlerDelegate
 * with the handler itself as argument. State starts at Possible, the enum's default value.
 */
using UnityEngine;

namespace Fancy
{
    public delegate void TouchHandlerDidRecognizeTouchInput(TouchHandler handler);

    public abstract class TouchHandler
    {
        protected enum State
        {
            Possible,
            Recognized,
            Failed,
        }

        protected State _state;

        public TouchHandlerDidRecognizeTouchInput touchHandlerDelegate { get; set; }

        /// <summary>
        /// Zero counts as positive, so (0,1) and (2,3) match, while (-1,1) and (2,3) do not because
        /// their x signs differ.
        /// </summary>
        public static bool BothComponentsHaveSameSign(Vector2 v1, Vector2 v2)
        {
            bool xComponentSameSign = (v1.x >= 0 && v2.x >= 0) ||
                                      (v1.x < 0 && v2.x < 0);
            bool yComponentSameSign = (v1.y >= 0 && v2.y >= 0) ||
                                      (v1.y < 0 && v2.y < 0);
            return xComponentSameSign && yComponentSameSign;
        }

        /// <summary>
        /// True whenever an EventSystem exists and has any selected object; the pointer position is
        /// not checked.
        /// </summary>
        public static bool IsUGuiResponding()
        {
            var system = UnityEngine.EventSystems.EventSystem.current;
            return system != null && system.currentSelectedGameObject != null;
        }

        protected abstract void CheckInput();

        public bool HasFailed()
        {
            return _state == State.Failed;
        }

        public void HandleInputUpdate()
        {
            CheckInput();
        }

        /// <summary>
        /// Reset the state, should be called when all fingers have leaved the screen.
        /// </summary>
        protected void ResetState()
        {
            _state = State.Possible;
        }
    }
}
