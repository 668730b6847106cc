/*
 * Plays the button sound, then loads the MainMenu scene.
 */
using UnityEngine;

public class AboutControl:MonoBehaviour{
	public AudioSource source;
	public AudioClip buttonSound;
	public void GoToMainMenu(){
		source.PlayOneShot (buttonSound);
		Application.LoadLevel("MainMenu");
	}
}
