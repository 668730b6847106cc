/*
 * Sends triggerFunctionName to its own object after one second of gaze. It then disables its
 * collider until OnTriggerEnd re-enables it and zeroes the timer.
 */
using UnityEngine;

public class SPFZhunxingTrigger : MonoBehaviour {
	public string triggerFunctionName;
	public bool canShowFire;

	private float fireTime = 1;
	private float fireTimer;

	void Start(){
		collider.enabled = true;
	}

	void OnEnable(){
		OnTriggerEnd ();
	}

	public void TriggerStay(){
		// Gaze time adds up across separate looks; looking away does not reset it.
		if (fireTimer < fireTime) {
			fireTimer += Time.deltaTime;
			if(fireTimer >= fireTime){
				collider.enabled = false;
				try{
					gameObject.SendMessage(triggerFunctionName);
				}catch{}

			}
		}
	}

	void OnTriggerEnd(){
		collider.enabled = true;
		fireTimer = 0;
	}
}
