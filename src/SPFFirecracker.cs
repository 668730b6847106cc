/*
 * Burns a firecracker from bottom to top. Fire moves the spark up from effectBottom at
 * effectSpeed, and pieces under Objs that it passes are hidden. At effectTop the effects stop, and
 * three seconds later Init shows the pieces again and sends OnTriggerEnd.
 */
using UnityEngine;

public class SPFFirecracker : MonoBehaviour {

	public Transform effectTrans;
	public ParticleSystem effect1;
	public ParticleSystem effect2;
	public ParticleSystem effectSmoke;

	public float effectTop;
	public float effectBottom;
	public float effectSpeed;

	private bool canFire;
	private Transform objs;

	void Awake(){
		Vector3 tp = effectTrans.localPosition;
		tp.y = effectBottom;
		effectTrans.localPosition = tp;
		effect1.Stop ();
		effect2.Stop ();
		effectSmoke.Stop();
		objs = transform.FindChild("Objs");
	}
	
	void Update(){

		if(canFire){
			Vector3 ep = effectTrans.localPosition;
			ep.y += effectSpeed * Time.deltaTime;
			effectTrans.localPosition = ep;
			
			// Pieces are checked only every 60th frame, comparing each child's local y with the
			// spark's.
			if(Time.frameCount % 60 == 0){
				foreach(Transform o in objs){
					Vector3 op = o.localPosition;
					if(op.y <= ep.y){
						if(o.renderer.enabled)
							o.renderer.enabled = false;
					}
				}
			}
			
			if(ep.y >= effectTop){
				Over();
				canFire = false;
			}
		}
	}

	void Over(){
		effect1.Stop ();
		effect2.Stop ();
		effect1.gameObject.SetActive (false);
		effect2.gameObject.SetActive (false);

		effectSmoke.Stop ();
		Invoke ("Init", 3);
	}

	void Init(){
		foreach(Transform o in objs){
			o.renderer.enabled = true;
		}

		try{
			gameObject.SendMessage("OnTriggerEnd");
		}catch{}
	}

	void Fire(){
		// Ignored while a burn is already running.
		if (!canFire) {
			Vector3 tp = effectTrans.localPosition;
			tp.y = effectBottom;
			effectTrans.localPosition = tp;
			canFire = true;
			effect1.gameObject.SetActive (true);
			effect2.gameObject.SetActive (true);
			effect1.Play ();
			effect2.Play ();
			effectSmoke.Play();
			if(audio){
				audio.Play();
			}
		}
	}
}
