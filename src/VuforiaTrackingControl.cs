/*
 * Static helpers that start, stop or restart Vuforia's ObjectTracker. Each does nothing when
 * TrackerManager returns no tracker, and a reset is a stop followed by a start.
 */
using UnityEngine;
using Vuforia;

public class VuforiaTrackingControl : MonoBehaviour {
	
	public VuforiaTrackingControl ()
	{
	}

	public static void StartTracking ()
	{
		Tracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        if (objectTracker != null) {
            objectTracker.Start();            
        }
	}

	public static void StopTracking ()
	{
		Tracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (objectTracker != null) {
			objectTracker.Stop();            
		}
	}

	public static void ResetTracking ()
	{
		Tracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (objectTracker != null) {
			objectTracker.Stop();
			objectTracker.Start ();       
		}
	}
}
