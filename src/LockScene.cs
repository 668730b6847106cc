/*
 * Shows the lock screen. While the scene exists it sets ChildTimeLock's flag, it plays a clip half
 * a second after loading, and it offers a way into the parents center.
 */
using UnityEngine;

public class LockScene : MonoBehaviour {

	public AudioClip audioClip;

	void Awake()
	{
		// Cleared again in OnDestroy, so the flag is true only while this scene is loaded.
		ChildTimeLock.currSceneIsParentscenterOrLock = true;
		Invoke("PlaySound", 0.5f);
	}

	void PlaySound()
	{
		SoundPlayer.Play (audioClip);
	}

	void OnDestroy()
	{
		ChildTimeLock.currSceneIsParentscenterOrLock = false;
	}

	/// <summary>
	/// 家长中心按钮点击事件
	/// </summary>
	public void OnBtnParentsCenterCli()
	{
		Application.LoadLevel("ParentsCenter");
	}
}
