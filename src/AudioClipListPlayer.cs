/*
 * Plays an array of clips one after another through a single AudioSource, using a coroutine that
 * waits out each clip and then starts itself again for the next index. Play and Stop share the
 * playing flag and currentIndex. Reaching the end of the list and calling Stop both end in
 * InternalStop, which stops the source and fires the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioClipListPlayer : MonoBehaviour{
	//播放完毕的回调接口
	public delegate void PlayerDidStop(AudioClipListPlayer player);
	
	public AudioClip[] clips;
	public AudioSource audioSource;
	public PlayerDidStop playerDidStopDelegate;
	private bool playing = false;
	private int currentIndex = 0;
	
	//外部调用.播放接口
	public void Play(){
		
		if (IsValid() && !playing) {
			
			// Always restart from the first clip; setting playing here blocks a second Play until
			// the list ends or Stop is called.
			currentIndex = 0;
			playing = true;
			//由于播放音频需要协同, 所以启动协同
			this.StartCoroutine("PlayClipsInOrder");
		}
	}
	
	//外部调用.停止接口
	public void Stop(){
		
		if (playing) {
			
			StopAllCoroutines();
			
			InternalStop();
		}
	}
	
	//查询该组件是否正在播放
	public bool IsPlaying(){
		return playing;
	}
	
	//判断当前的数据是否合法
	private bool IsValid(){
		
		return clips != null && clips.Length > 0;
	}
	
	//获取当前音频
	private AudioClip GetCurrentClip(){
		
		// An index past the end gives null, which the coroutine treats as the list being finished.
		if (currentIndex < clips.Length) {
			return clips[currentIndex];
		}else{
			return null;
		}
	}
	
	//停止音频播放并且重置属性
	private void InternalStop(){
		
		playing = false;
		
		audioSource.Stop();
		
		//到目前为止, 播放器已经完成了它的任务. 如果需要回调, 则告知播放完毕
		if (null != playerDidStopDelegate) {
			playerDidStopDelegate(this);
		}
	}
	
	//使用协同保证音频播放完全
	private IEnumerator PlayClipsInOrder() {
		
		AudioClip currentClip = GetCurrentClip();
		
		if (currentClip) {
			
			audioSource.clip = GetCurrentClip();
			
			audioSource.Play();
			
			// The wait uses the clip length, so a 2.5 s clip moves to the next index after 2.5 s.
			yield return new WaitForSeconds(currentClip.length);
			
			//播放完成一个音频, 增加下标
			currentIndex ++;
			
			//递归调用, 完成多个音频的播放工作
			StartCoroutine("PlayClipsInOrder");
		}else{
			//播放完成, 调用停止函数
			InternalStop();
		}
	}
	
}
