/*
 * Walks an animal in a loop through points, turning gradually toward the current point and moving
 * forward at moveSpeed. StopMove, called by message name, halts it and plays the trigger animation
 * and sound. OnClipEnd resumes walking, returns to Idle and sends OnTriggerEnd.
 */
using UnityEngine;

public class SPFAnimalMove : MonoBehaviour {
	public float moveSpeed = 0.2f;
	public string  triggerAnimClipName;
	public AudioClip sound;
	public Transform[] points;

	private Transform trans;
	private int currPointIndex;
	private Animator animator;
	private bool canMove = true;

	void Awake(){
		trans = transform;
		animator = GetComponent<Animator> ();
		for (int i = 0; i < points.Length; i++) {
			points[i].renderer.enabled = false;
		}
	}

	void Update(){
		if(canMove){
			//计算旋转角度
			Vector3 target = points[currPointIndex].position;
			// This is the yaw that faces the target. A target straight along +z gives atan2 of 90°
			// and yaw 0; one along +x gives yaw 90.
			float angle = 90 - Mathf.Atan2 (target.z - trans.position.z, target.x - trans.position.x) * 180 / Mathf.PI;
			trans.rotation = Quaternion.Slerp(trans.rotation,Quaternion.Euler(new Vector3(0,angle,0)),Time.deltaTime);
			//移动
			trans.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			//判断距离
			float distance = (trans.position - points[currPointIndex].position).magnitude;
			// The arrival radius equals moveSpeed, and the index wraps to 0 after the last point.
			if(distance <= moveSpeed){
				currPointIndex++;
				if(currPointIndex > points.Length - 1){
					currPointIndex = 0;
				}
			}
		}
		
		
	}

	void StopMove(){
		canMove = false;
		animator.CrossFade (triggerAnimClipName,0.2f);
		if(sound){
			AudioSource.PlayClipAtPoint(sound,trans.position);
		}
	}

	void OnClipEnd(){
		canMove = true;
		animator.CrossFade ("Idle",0.2f);
		try{
			gameObject.SendMessage("OnTriggerEnd");
		}catch{}
	}
}
