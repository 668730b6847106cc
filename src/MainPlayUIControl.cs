/*
 * Handles main-menu buttons. DoSomething plays the click sound and, after 0.3 s, calls by name one
 * of this component's methods, so the string must match a method here; those methods open a scene,
 * a web page or the help dialog.
 */
using UnityEngine;

public class MainPlayUIControl:MonoBehaviour{
	public AudioSource source;
	public AudioClip buttonSound;
	public GameObject gengduo;
 
	void Start(){
		gengduo.SetActive (true);
	}

	public void OpenAbout(){
		Application.LoadLevel("About");
	}

	public void OpenShop(){
		Application.OpenURL("http://shop.example/store/");
	}

	public void LoadMainPlay(){
		Global.LoadScene("MainPlay");
	}

	public void DoSomething(string name){
		source.PlayOneShot (buttonSound);
		Invoke (name,0.3f);
	}
	
	public void OpenDialogHelp(){
		DialogHelp.Show ();
	}
}
