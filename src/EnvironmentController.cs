/*
 * Shows one AR scenery at a time, attached to whichever image target was last found, and is
 * reached by other scripts through the static instance set in Awake. Each scenery prefab is
 * instantiated on first use, cached in loadedSceneries at the slot given by its enum value, and
 * later only toggled active or inactive. A card's preferred scenery wins; without one, found
 * events rotate through SceneryStore's list. When tracking is lost the scenery stays up for
 * maxWaitingTime seconds, and a new found event within that window cancels the hide and just moves
 * the scenery to the new target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The runtime controller for the AR environment.
/// </summary>
public class EnvironmentController : MonoBehaviour {

	public GameObject forestPrefab;
	public GameObject seaPrefab;
	public GameObject springFestivalPrefab;

	private float prefabPosX = 0.013f;
	private float prefabPosY;
	private float prefabPosZ = 0.006f;

	internal static EnvironmentController instance;

	ZalveNix.Scenery preferredScenery = ZalveNix.Scenery.None;
	ZalveNix.Scenery currScenery = ZalveNix.Scenery.None;

	GameObject[] loadedSceneries;

	Transform lastTargetParent;

	/// <summary>
	/// Grace period in seconds between a tracking loss and hiding the scenery.
	/// </summary>
	float maxWaitingTime = 1.2f;
	bool hasCloseScanTipsPanel = false;
	bool isWaitingForResume = false;

	/// <summary>
	/// Starts at -1 so the first GetNextAvailableScenery call increments it to index 0.
	/// </summary>
	int nextSceneryIndex = -1;

	SceneryStore sceneryStore;

	void Awake () {
		instance = this;
		sceneryStore = new SceneryStore ();
		loadedSceneries = new GameObject[sceneryStore.availableSceneries.Length];
	}

	void OnDestroy () {
		instance = null;
	}

	internal void OnTrackingFound(Transform target) {
		// The scan tips panel is closed on the first found event only; the flag spares a
		// GameObject.Find on every later event.
		if (!hasCloseScanTipsPanel) {
			GameObject oncePanel = GameObject.Find ("OnlyOncePanel");
			if (oncePanel) {
				oncePanel.SetActive (false);
			}
			hasCloseScanTipsPanel = true;
		}
		// Still inside the grace period, so the scenery already on screen is kept and only
		// reparented to the newly found target.
		if (isWaitingForResume) {
			KillWaitingForResumeTimer ();
			UpdateCurrentScenryParentIfNeeded (target);
		} else {
			// Fresh appearance: drop any off-card model, hide the old scenery, then pick the
			// card's preferred scenery or the next one in rotation.
			MainPlayController.Instance().ClearOffCardContent ();

			if (IsCurrentSceneryVisible ()) {
				HideCurrentScenery ();
			}

			if (preferredScenery != ZalveNix.Scenery.None) {
				currScenery = preferredScenery;
			} else {
				currScenery = GetNextAvailableScenery ();
			}
			ShowCurrentScenery (target);
		}
	}

	internal void OnTrackingLost(Transform target) {
		// The timer is started once per loss; StartCoroutine is skipped on an inactive object
		// because Unity cannot run coroutines there.
		if (IsCurrentSceneryVisible () && !isWaitingForResume) {
			isWaitingForResume = true;
			if (gameObject.activeInHierarchy) {
				StartCoroutine (StartWaitingForResumeTimer ());
			}
		}
	}

	/// <summary>
	/// When a scenery is already showing, the swap happens immediately on the last target;
	/// otherwise the preference waits for the next found event.
	/// </summary>
	internal void SetPreferredScenery(ZalveNix.Scenery scenery) {
		preferredScenery = scenery;
		if (IsCurrentSceneryVisible ()) {
			HideCurrentScenery ();
			currScenery = preferredScenery;
			ShowCurrentScenery (lastTargetParent);
		}
	}

	internal void ResetPreferredScenery() {
		preferredScenery = ZalveNix.Scenery.None;
	}

	/// <summary>
	/// "Visible" means a scenery is selected, not that its GameObject is active, so it stays true
	/// during the grace period.
	/// </summary>
	internal bool IsCurrentSceneryVisible() {
		return currScenery != ZalveNix.Scenery.None;
	}

	/// <summary>
	/// Only deactivates the cached object; callers decide whether to clear currScenery.
	/// </summary>
	private void HideCurrentScenery() {
		if(currScenery != ZalveNix.Scenery.None) {
			GameObject currentScenery = loadedSceneries[(int)currScenery];
			if (currentScenery) {
				currentScenery.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Instantiates the prefab for currScenery on first use and caches it, so later calls just
	/// reactivate the same object.
	/// </summary>
	private void ShowCurrentScenery(Transform target) {
		if (currScenery != ZalveNix.Scenery.None) {
			GameObject currentScenery = loadedSceneries [(int)currScenery];
			if (currentScenery == null) {
				switch (currScenery) {
				case ZalveNix.Scenery.Forest:
					currentScenery = Instantiate (forestPrefab, new Vector3 (prefabPosX, prefabPosY, prefabPosZ), Quaternion.Euler (new Vector3 (0, 1.0f, 0))) as GameObject;
					break;
				case ZalveNix.Scenery.Sea:
					currentScenery = Instantiate (seaPrefab, new Vector3 (prefabPosX, prefabPosY, prefabPosZ), Quaternion.Euler (new Vector3 (0, 1.0f, 0))) as GameObject;
					break;
				case ZalveNix.Scenery.SpringFestival:
					currentScenery = Instantiate (springFestivalPrefab, new Vector3 (prefabPosX, prefabPosY, prefabPosZ), Quaternion.Euler (new Vector3 (0, 1.0f, 0))) as GameObject;
					break;
				default:
					Debug.LogError ("Logic error about scenery creation!");
					break;
				}
				loadedSceneries [(int)currScenery] = currentScenery;
			}
			// Clearing the cached parent makes the following UpdateCurrentScenryParentIfNeeded
			// call reparent even when target equals the previous one.
			lastTargetParent = null; // clear the last target's reference to avoid bug.

			if (currentScenery) {
				currentScenery.SetActive (true);
			}

			UpdateCurrentScenryParentIfNeeded (target);
		} else {
			Debug.LogWarning ("Current scene is NONE!");
		}
	}

	/// <summary>
	/// Reparents only when the target changes; a null target is recorded but nothing is reparented.
	/// </summary>
	void UpdateCurrentScenryParentIfNeeded (Transform target)
	{
		if (lastTargetParent != target) {
			lastTargetParent = target;
			if (lastTargetParent) {
				// With worldPositionStays false, the instantiation position becomes the local
				// offset, e.g. (0.013, prefabPosY, 0.006) from the target's origin.
				loadedSceneries [(int)currScenery].transform.SetParent (lastTargetParent, false); //false is a must. otherwise, will influence the object's scale and transformation.
			}
		}
	}

	/// <summary>
	/// Wraps around the store's list; with three sceneries successive calls return indexes 0, 1, 2,
	/// 0 and so on.
	/// </summary>
	private ZalveNix.Scenery GetNextAvailableScenery() {
		nextSceneryIndex++;
		if (nextSceneryIndex >= sceneryStore.availableSceneries.Length) {
			nextSceneryIndex = 0;
		}
		return sceneryStore.availableSceneries [nextSceneryIndex];
	}

	internal void UnloadUnusedSceneries() {
		//Instead demanding all objects are assumed to be deactivated,
		//we check the active state and unload prefab.
		//The reason is that we can have multiple cards load same 
		//scenery and those cards ccan be shown simultaneously.
		int count = loadedSceneries.Length;
		for (int i = 0; i < count; i++) {
			GameObject item = loadedSceneries [i];
			if (item != null && item.activeSelf == false) {
				Destroy (item);
				// Nulling the slot makes ShowCurrentScenery instantiate a fresh copy next time.
				loadedSceneries [i] = null;
			}
		}
	}
		
	private void KillWaitingForResumeTimer() {
		// StopAllCoroutines stops every coroutine on this behaviour; the resume timer is the only
		// one it starts.
		StopAllCoroutines ();
		isWaitingForResume = false;

	}

	/// <summary>
	/// Runs only if no found event arrives within maxWaitingTime; clearing currScenery makes the
	/// next found event pick a scenery anew.
	/// </summary>
	IEnumerator StartWaitingForResumeTimer() {
		yield return new WaitForSeconds (maxWaitingTime);
		//The member and global state should be reset in case that neither onFound nor onLost is calledagain.
		isWaitingForResume = false;
		HideCurrentScenery ();
		currScenery = ZalveNix.Scenery.None;
	}
}
