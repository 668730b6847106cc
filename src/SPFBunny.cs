/*
 * On a Bainian message, plays the greeting animation and alternates between two sounds. After the
 * chosen clip's length, OnClipEnd returns to Idle and sends OnTriggerEnd.
 */
using UnityEngine;

public class SPFBunny : MonoBehaviour {
	public AudioClip sound1;
	public AudioClip sound2;

	private Animator animator;
	private bool playSound1;

	void Awake(){
		animator = GetComponent<Animator> ();
	}

	void Bainian(){
		animator.CrossFade ("Bainian",0.2f);
		playSound1 = !playSound1;
		if(audio){
			if(playSound1){
				audio.clip = sound1;
				audio.Play();
				Invoke("OnClipEnd",sound1.length);
			}else{
				audio.clip = sound2;
				audio.Play();
				Invoke("OnClipEnd",sound2.length);
			}
		}
	}

	void OnClipEnd(){
		animator.CrossFade ("Idle",0.2f);
		try{
			gameObject.SendMessage("OnTriggerEnd");
		}catch{}
	}
}
