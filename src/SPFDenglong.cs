/*
 * Trigger swings the lantern and plays its clip; the swing's callback sends OnTriggerEnd.
 */
using UnityEngine;

public class SPFDenglong : MonoBehaviour {
	void Trigger(){
		BTool.Swing(transform,15,20,5,End);
		if(audio && audio.clip){
			audio.Play();
		}
	}
	void End(){
		try{
			gameObject.SendMessage("OnTriggerEnd");
		}catch{}
	}
}
