/*
 * Drives a gaze crosshair. While this component is enabled, a crosshair prefab sits on a canvas.
 * Each frame a 50-unit ray along the AR camera's forward axis looks for an SPFZhunxingTrigger. A
 * hit keeps that trigger's gaze timer running, turns the ring red and grows it toward 1.3, and
 * shows the fire icon when the trigger's canShowFire is set.
 */
using UnityEngine;

public class SPFBaiNian : MonoBehaviour {
	public Object zhunxingUIPrefab;

	private Transform arCamera;
	private RaycastHit hit;
	private SPFZhunxing zhunxingUI;

	private GameObject ImageTargets;
	private bool isImageTargetsActive;

	void Awake(){
		GameObject  obj = GameObject.Find ("ARCamera");
		
		if(obj){
			// Uses the camera under the object named ARCamera, or else the first Camera found.
			arCamera = obj.GetComponentInChildren<Camera>().transform;
		}else{
			arCamera = FindObjectOfType<Camera>().transform;
		}
	}

	void OnEnable(){
		ShowZhunxing(true);
	}

	void OnDisable(){
		ShowZhunxing(false);
	}

	void ShowZhunxing(bool b){
		if (b) {

			zhunxingUI = (Instantiate (zhunxingUIPrefab, Vector3.zero, Quaternion.identity) as
				GameObject).GetComponent<SPFZhunxing> ();
			Canvas canvas=FindObjectOfType<Canvas>();
			if (!canvas) {
				// With no canvas in the scene, one is created at 1280×1920.
				canvas=BTool.CreateCanvas (1280, 1920);
			}
			zhunxingUI.transform.SetParent (canvas.transform, false);
			zhunxingUI.fire.enabled=false;
		} else {
			//隐藏准星
			if (zhunxingUI) {
				Destroy (zhunxingUI.gameObject);			
			}
		}
	} 

	void Update(){
		Vector3 fwd = arCamera.TransformDirection (Vector3.forward);
		bool fireActive = false;
		bool quanActive = false;
		if (Physics.Raycast (arCamera.position, fwd, out hit, 50)) {
			SPFZhunxingTrigger t = hit.collider.GetComponent<SPFZhunxingTrigger> ();
			if (t) {
				t.TriggerStay ();
				fireActive = t.canShowFire;
				quanActive=true;
			}
		}
		if (fireActive) {
			if (!zhunxingUI.fire.enabled) {
				zhunxingUI.fire.enabled = true;
			}
		} else {
			if (zhunxingUI.fire.enabled) {
				zhunxingUI.fire.enabled = false;
			}
		}
		if (quanActive) {
			zhunxingUI.quan.color=Color.red;
			// Each frame the scale closes 20% of the remaining gap, so from 1 it goes to 1.06,
			// then 1.108, easing toward 1.3.
			zhunxingUI.quan.transform.localScale+=(new Vector3(1.3f,1.3f,1.3f)-zhunxingUI.quan.transform.localScale)*0.2f;
		} else {
			zhunxingUI.quan.color=Color.white;
			zhunxingUI.quan.transform.localScale+=(new Vector3(1,1,1)-zhunxingUI.quan.transform.localScale)*0.2f;
		}
	}

}
