/*
 * Connects the sibling DynamicLoadingARTrackableEventHandler's should-start, did-start and
 * did-stop delegates to the current MainPlayController's tracking methods.
 */
using UnityEngine;

public class MainPlayTrackableEventHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DynamicLoadingARTrackableEventHandler handler = GetComponent<DynamicLoadingARTrackableEventHandler>();
		if (handler) {
			handler.shouldStartTrackingDelegate = MainPlayController.Instance().ShouldRegisterTrackingImageTarget;
			handler.didStartTrackingDelegate = MainPlayController.Instance().RegisterTrackingImageTarget;
			handler.didStopTrackingDelegate = MainPlayController.Instance().UnregisterTrackingImageTarget;
		}
	}
}
