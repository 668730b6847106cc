using UnityEngine;

public class MainMenuBunnyControl : MonoBehaviour {

	public Animator anim;
	public AudioSource voice;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a collider on this object; the pose holds until release.
	/// </summary>
	void OnMouseDown() {
		anim.SetBool ("pose", true);
		voice.Play ();
	}

	void OnMouseUp() {
		anim.SetBool ("pose", false);
	}
}
