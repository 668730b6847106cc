/*
 * Launches a rocket up from its start position. Fire turns on the trail and starts the climb, and
 * the climb speed falls by gravity units per second. At exploHeight the rocket hides itself and
 * spawns an explosion that is removed after 3 seconds. One second later Init puts the rocket back
 * and sends OnTriggerEnd.
 */
using UnityEngine;

public class SPFFirework : MonoBehaviour {
	public float speed;
	public float gravity;
	public float exploHeight;

	public GameObject effect;
	public Object exploPrefab;

	public AudioClip flySound;
	public AudioClip exploSound;

	private Transform trans;
	private float currSpeed;
	private bool canUp;
	private Vector3 defaultPos;
	
	void Awake(){
		trans = transform;
		defaultPos = trans.localPosition;
		effect.SetActive (false);
		currSpeed = speed;
	}

	void Update(){
		if (canUp) {
			trans.localPosition += new Vector3(0,currSpeed * Time.deltaTime,0);
			currSpeed -= gravity * Time.deltaTime;
			if(trans.localPosition.y >= exploHeight){
				Explo();
			}
		}
	}

	void Explo(){
		gameObject.SetActive(false);
		GameObject explo = Instantiate (exploPrefab, trans.position, Quaternion.identity) as GameObject;
		Destroy(explo, 3);
		if(exploSound){
			AudioSource.PlayClipAtPoint (exploSound, trans.position);
		}
		Invoke ("Init", 1);
	}

	void Init(){
		canUp = false;
		effect.SetActive (false);
		trans.localPosition = defaultPos;
		gameObject.SetActive(true);
		currSpeed = speed;
		try{
			gameObject.SendMessage("OnTriggerEnd");
		}catch{}
	}

	void Fire(){
		if (!canUp) {
			effect.SetActive (true);
			canUp = true;
			if(flySound){
				AudioSource.PlayClipAtPoint (flySound, trans.position);
			}
		}
	}
}
