/*
 * On devices, but not in the editor, turns the crosshair with tilt: z is the accelerometer's x-y
 * angle plus 90, so a reading of y -1 and x 0 gives 0.
 */
using UnityEngine;

public class SPFZhunxing : MonoBehaviour {
	public UnityEngine.UI.Image quan;
	public UnityEngine.UI.Image fire;
	private Transform trans;

	void Awake(){
		trans = transform;
	}

	void Update(){
		if(!Application.isEditor){
			Vector3 e = trans.localEulerAngles;
			e.z = Mathf.Atan2(Input.acceleration.y,Input.acceleration.x) * 180 / Mathf.PI + 90;
			trans.localEulerAngles = e;
		}
	}
}
