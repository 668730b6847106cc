/*
 * Loops a one-second sprite animation: anim1 plays until PlayAnim2 switches to anim2 and plays the
 * audio source.
 */
using UnityEngine;

public class UIAnimatorControl : MonoBehaviour {
	public Sprite[] anim1;
	public Sprite[] anim2;
	public UnityEngine.UI.Image myImage;
	float myTime;
	int frame;
	bool playAnim;
	public AudioSource myAudioSource;
	// Use this for initialization
	void Start () {
		playAnim = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!playAnim) {
			myTime += Time.deltaTime;
			myTime=limitTime(1f,myTime);
			// myTime stays in [0, 1), so the index stays below Length; with 8 sprites, 0.3 s picks
			// sprite 2.
			myImage.sprite = anim1 [(int)(myTime / 1f * anim1.Length)];
		} else {
			myTime += Time.deltaTime;
			myTime=limitTime(1f,myTime);
			myImage.sprite = anim2 [(int)(myTime / 1f * anim2.Length)];
		}
	}

	/// <summary>
	/// Returns 0 once time reaches max, dropping any overshoot.
	/// </summary>
	public float limitTime(float max,float time){
		if (time >= max) {
			return 0;
		}
		return time;
	}

	public void PlayAnim2(){
		playAnim = true;
		myTime = 0f;
		myAudioSource.Play ();
	}

	private void PlayAnim1(){
		playAnim = false;
		myTime = 0f;
		frame = 0;
	}
}
