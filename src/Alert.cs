/*
 * Puts a given string into a UI Text and releases the reference when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Alert : MonoBehaviour {
	public Text text;
	
	
	void OnDestroy(){
		text = null;
	}
	
	public void SetContent(string text){
		this.text.text = text;
	}
}
