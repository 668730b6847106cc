/*
 * Forwards Vuforia tracking changes for this target to the EnvironmentController on the parent
 * object, passing this transform as the target. DETECTED, TRACKED and EXTENDED_TRACKED count as
 * found; every other status counts as lost.
 */
using UnityEngine;

/// <summary>
/// Helper behavior for the AR environment container.
/// </summary>
public class EnvironmentTarget : MonoBehaviour, Vuforia.ITrackableEventHandler {

	EnvironmentController environmentController;

	Vuforia.TrackableBehaviour trackableBehaviour;

	Vuforia.VuforiaBehaviour vuforiaBehaviour;
	
	#region MonoBehaviour

	void Awake() {
		trackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
		// Registration in Awake means every later status change reaches OnTrackableStateChanged.
		trackableBehaviour.RegisterTrackableEventHandler(this);
	}

	#endregion // MonoBehaviour

	#region Vuforia.ITrackableEventHandler

	public void OnTrackableStateChanged(
		Vuforia.TrackableBehaviour.Status previousStatus,
		Vuforia.TrackableBehaviour.Status newStatus) {
		if (environmentController == null) {
			// Looked up on the first event and cached; assumes the parent carries the controller.
			environmentController = transform.parent.GetComponent<EnvironmentController> ();
		}

		if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED
			|| newStatus == Vuforia.TrackableBehaviour.Status.TRACKED			
			|| newStatus == Vuforia.TrackableBehaviour.Status.EXTENDED_TRACKED) {
			environmentController.OnTrackingFound(transform);
		} else {
			environmentController.OnTrackingLost(transform);
		}
	}

	#endregion // Vuforia.ITrackableEventHandler
}
