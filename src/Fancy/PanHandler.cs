/*
 * Recognizes one- or two-finger pans each time HandleInputUpdate runs, keeping a current and a
 * previous screen point whose difference is deltaPosition. One finger pans by its own position;
 * two fingers pan by their midpoint, and only when both fingers' per-frame deltas agree in sign on
 * both axes. A recognized move sets Recognized and calls touchHandlerDelegate, which reads the
 * positions back from this handler.
 */
using UnityEngine;

namespace Fancy
{
    public class PanHandler : TouchHandler
    {
        /// <summary>
        /// Pan point from the previous update; it is set equal to _currentPosition when a touch
        /// begins, so the first delta is zero.
        /// </summary>
        private Vector2 _lastPosition = Vector2.zero;
        private Vector2 _currentPosition = Vector2.zero;
        private Vector2 lastPositionTouch0 = Vector2.zero;
        private Vector2 lastPositionTouch1 = Vector2.zero;

        public PanHandler()
        {
        }

        public int touchCount
        {
            get { return Input.touchCount; }
        }

        public Vector2 lastPosition
        {
            get { return _lastPosition; }
        }

        public Vector2 currentPosition
        {
            get { return _currentPosition; }
        }

        public Vector2 deltaPosition
        {
            get { return _currentPosition - _lastPosition; }
        }

        /// <summary>
        /// Does nothing while Failed; this class itself never assigns Failed.
        /// </summary>
        protected override void CheckInput()
        {
            if (_state != State.Failed)
            {
                // One finger event.
                if (Input.touchCount == 1)
                {
                    // A touch while a uGUI object is selected is ignored entirely, leaving both
                    // positions and the state unchanged.
                    if (!IsUGuiResponding())
                    {
                        var touch = Input.GetTouch(0);
                        if (touch.phase == TouchPhase.Moved)
                        {
                            _state = State.Recognized;
                            // Current shifts into last before the new read, so deltaPosition
                            // covers exactly this frame: last (100,100) and a touch now at
                            // (110,95) give a delta of (10,-5).
                            _lastPosition = _currentPosition;
                            _currentPosition = touch.position;
                            if (touchHandlerDelegate != null)
                            {
                                touchHandlerDelegate(this);
                            }
                        }
                        else
                        {
                            _state = State.Possible;

                            // Resetting both points on Began keeps the first Moved delta from
                            // spanning the gap since the previous gesture.
                            if (touch.phase == TouchPhase.Began)
                            {
                                _currentPosition = Input.GetTouch(0).position;
                                _lastPosition = _currentPosition;
                            }
                        }
                    }
                }
                // Two fingers event.
                else if (Input.touchCount == 2)
                {
                    var touch0 = Input.GetTouch(0);
                    var touch1 = Input.GetTouch(1);

                    // Only the second finger's Began restarts two-finger tracking, setting both
                    // points to the midpoint so the next delta starts there.
                    if (touch1.phase == TouchPhase.Began)
                    {
                        _state = State.Possible;
                        lastPositionTouch0 = Input.GetTouch(0).position;
                        lastPositionTouch1 = Input.GetTouch(1).position;
                        // Fingers at (100,200) and (300,400) give a midpoint of (200,300).
                        _currentPosition = (lastPositionTouch0 + lastPositionTouch1) * 0.5f;
                        _lastPosition = _currentPosition;
                    }
                    else
                    {
                        var touchPosition0 = touch0.position;
                        var touchPosition1 = touch1.position;
                        _lastPosition = _currentPosition;
                        _currentPosition = (touchPosition0 + touchPosition1) * 0.5f;

                        // When moving both fingers to the same direction, it looks like the user 
                        // wants to pan the screen. When moving in different directions, it means the
                        // users is planning to scale the screen.
                        if (BothComponentsHaveSameSign(touch0.deltaPosition, touch1.deltaPosition))
                        {
                            // Deltas (3,-2) and (5,-1) agree on both axes, so this counts as a
                            // pan; (3,-2) and (-4,1) do not, and no callback fires, though the
                            // midpoint still advances.
                            _state = State.Recognized;
                            if (touchHandlerDelegate != null)
                            {
                                touchHandlerDelegate(this);
                            }
                        }
                        else
                        {
                            _state = State.Possible;
                        }

                        lastPositionTouch0 = touchPosition0;
                        lastPositionTouch1 = touchPosition1;

                        // A lifted finger leaves the other one to pan alone from where it is.
                        if (touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled)
                        {
                            // Moving the point to the remaining finger lets the next one-finger
                            // delta start from that finger instead of the old midpoint.
                            _currentPosition = touchPosition0;
                        }
                        else if (touch0.phase == TouchPhase.Ended || touch0.phase == TouchPhase.Canceled)
                        {
                            _currentPosition = touchPosition1;
                        }
                    }
                }
            }
        }
    }
}
