/*
 * Hides itself after a swipe. Pressing the trigger records the pointer x, and on the next mouse
 * release a rightward move of more than 30% of the screen width calls Out. Close leaves the
 * parents center instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUnlock : MonoBehaviour
{
	private bool canUpListen;
	private float downPosX;
	
	internal void In()//in解锁面板
	{
		gameObject.SetActive(true);
		// With no press recorded, no release can pass the distance test.
		downPosX = float.MinValue;
	}
	
	internal void Out()//out解锁面板
	{
		gameObject.SetActive(false);
	}
	
	public void OnTriggerDown(){
		downPosX = Input.mousePosition.x;
		canUpListen = true;
	}
	
	void Update(){
		if(Input.GetMouseButtonUp(0) && canUpListen){
			if(Input.mousePosition.x - downPosX > Screen.width * 0.3f){
				Out();
			}
			canUpListen = false;
		}
	}
	
	//关闭按钮点击
	public void Close()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		SceneParentsCenter.ExitParentsCenter();
	}
}
