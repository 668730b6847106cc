/*
 * Keeps the Vuforia camera in continuous autofocus, and on a finished first touch that has not
 * selected a UI element, or on a TriggerCameraFocus call, runs a one-shot autofocus before
 * returning to continuous mode.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;
using Object = UnityEngine.Object;


public class CameraAutofocus : MonoBehaviour
{
    public bool autoFocusEnabled = true;
    
    void Update()
    {
        if (autoFocusEnabled && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
            // Only refocus when the touch did not select a UI element
            var eventSystem = EventSystem.current;
            if (eventSystem!=null) {
                // With an EventSystem present, a tap refocuses only when nothing is selected;
                // without one, every ended tap refocuses.
                if(eventSystem.currentSelectedGameObject==null) {
                    StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
                }
            } else {
                StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
            }
        }
    }

    public void TriggerCameraFocus()
    {
        StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
    }

    IEnumerator TriggerAutoFocusAndEnableContinuousFocusIfSet()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 continuous mode is not
        // restored.
        yield return new WaitForSeconds(1f);
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    // Use this for Vuforia initialization
	void Start ()
	{
        var vb = (VuforiaBehaviour)FindObjectOfType (typeof(VuforiaBehaviour));
        // Unity's overloaded bool test treats a destroyed or missing VuforiaBehaviour as absent,
        // so registration is skipped when none exists.
        if(vb)
        {
            vb.RegisterVuforiaStartedCallback (OnStarted);
        }
        // start the camera autofocus.
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    public void OnStarted() {

    }
		
	void OnDestroy()
	{
        var vb = (VuforiaBehaviour)FindObjectOfType (typeof(VuforiaBehaviour));
        if(vb)
        {
            vb.UnregisterVuforiaStartedCallback (OnStarted);
        }
    }
		
	
}
