using UnityEngine;

namespace Fancy
{
    /// <summary>
    /// Two fingers moving apart or together. Each recognised frame reports how much the distance
    /// between them changed.
    /// </summary>
    public class PinchHandler : TouchHandler
    {
        private float _deltaMagnitudeDiff;

        public PinchHandler()
        {
        }

        public float deltaTouchDistance
        {
            get { return _deltaMagnitudeDiff; }
        }

        protected override void CheckInput()
        {
            // The state is left as it is when there are not exactly two touches, and Failed is
            // never set.
            if (Input.touchCount == 2)
            {
                // The distance between two fingers have changed.
                var touch0 = Input.GetTouch(0);
                var touch1 = Input.GetTouch(1);

                // When two fingers scale the screen, they move in different directions.
                // PinchEvent only exists for this case.
                if (BothComponentsHaveSameSign(touch0.deltaPosition, touch1.deltaPosition))
                {
                    _state = State.Possible;
                }
                else
                {
                    _state = State.Recognized;

                    // Touch.deltaPosition is this frame's movement, so subtracting it gives where
                    // each finger was in the previous frame.
                    Vector2 prevTouch0Position = touch0.position - touch0.deltaPosition;
                    Vector2 prevTouch1Position = touch1.position - touch1.deltaPosition;

                    // Previous distance between two fingers.
                    var prevDistance = (prevTouch0Position - prevTouch1Position).magnitude;

                    // Current two finger distance.
                    var currentDistance = (touch0.position - touch1.position).magnitude;

                    // Positive when the fingers close up, negative when they spread. For example,
                    // 200 before and 150 now gives 50.
                    _deltaMagnitudeDiff = prevDistance - currentDistance;
                    if (touchHandlerDelegate != null)
                    {
                        touchHandlerDelegate(this);
                    }
                }
            }
        }
    }
}
