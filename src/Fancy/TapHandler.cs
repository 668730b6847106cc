/*
 * Recognizes a single-finger tap lasting at most 0.3 seconds and calls touchHandlerDelegate on
 * success. Began starts timing and Ended judges the duration. A second finger, a touch beginning
 * while a uGUI object is selected, or a press held too long fails the gesture until every finger
 * has left the screen.
 */
using UnityEngine;

namespace Fancy
{
    public class TapHandler : TouchHandler
    {
        /// <summary>
        /// Seconds from Began to Ended: Began at 2.00 and Ended at 2.25 gives 0.25, a tap, while
        /// Ended at 2.40 gives 0.40 and fails.
        /// </summary>
        protected const float kValidDuration = 0.3f;

        protected float startTime;

        public TapHandler()
        {
        }

        protected override void CheckInput()
        {
            if (_state != State.Failed)
            {
                if (Input.touchCount == 1)
                {
                    var touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (!IsUGuiResponding())
                        {
                            _state = State.Possible;
                            startTime = Time.time;
                        }
                        else
                        {
                            _state = State.Failed;
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended && _state == State.Possible)
                    {
                        float duration = Time.time - startTime;
                        if (duration <= kValidDuration)
                        {
                            _state = State.Recognized;

                            if (touchHandlerDelegate != null)
                            {
                                touchHandlerDelegate(this);
                            }
                        }
                        else
                        {
                            _state = State.Failed;
                        }
                    }
                }
                else if (Input.touchCount > 1)
                {
                    // Any extra finger fails the tap, even partway through a touch.
                    _state = State.Failed;
                }
            }
            else
            {
                // Failed clears only once no finger is down, so a touch that has already failed
                // cannot later count as a tap.
                if (Input.touchCount == 0)
                {
                    ResetState();
                }
            }
        }
    }
}
