/*
 * Panel for choosing one of three play-time limits, shown as three clock images with the gou
 * marker moved under the selected one. In slides the panel in from the right, and once the slide
 * ends it sends the main menu out. Out refreshes the main menu and brings it back. A chosen limit
 * is saved to PlayerPrefs, and any ChildTimeLock in the scene is asked to load it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSetRest : MonoBehaviour 
{
	public Image clock1;
	public Image clock2;
	public Image clock3;
	public Sprite pic1_1;
	public Sprite pic1_2;
	public Sprite pic2_1;
	public Sprite pic2_2;
	public Sprite pic3_1;
	public Sprite pic3_2;
	public Transform gou;

	
	internal void In()//in主菜单界面 移进 
	{
		gameObject.SetActive(true);
		
		// Start one canvas width to the right, so moving to the origin brings the panel in from
		// off screen.
		transform.localPosition = new Vector3(SceneParentsCenter.screenW, 0, 0);
		
		BTool.Move(transform, Vector3.zero, 0.2f, false, MoveEnd);
		
		// With nothing saved this falls back to the first limit, so a first visit highlights the
		// first clock.
		int maxPlayTime = PlayerPrefs.GetInt (ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES1);
		SetClockImg (maxPlayTime);
	}
	
	void MoveEnd()
	{
		SceneParentsCenter.instance.panelMainMenu.Out();
	}
	
	internal void Out()//out主菜单界面 移出
	{
		SceneParentsCenter.instance.panelMainMenu.Refresh();
		gameObject.SetActive(false);
		SceneParentsCenter.instance.panelMainMenu.In();
	}

	void SetClockImg(int interval){
		// Only x changes, so the marker keeps its height; a value matching none of the three
		// constants leaves the sprites and the marker as they were.
		Vector3 pos = gou.localPosition;
		if (interval == ChildTimeLock.PLAY_MINUTES1) {
			clock1.sprite = pic1_1;
			clock2.sprite = pic2_2;
			clock3.sprite = pic3_2;
			pos.x = clock1.transform.localPosition.x;
		}else if (interval == ChildTimeLock.PLAY_MINUTES2){
			clock1.sprite = pic1_2;
			clock2.sprite = pic2_1;
			clock3.sprite = pic3_2;
			pos.x = clock2.transform.localPosition.x;
		}else if (interval == ChildTimeLock.PLAY_MINUTES3){
			clock1.sprite = pic1_2;
			clock2.sprite = pic2_2;
			clock3.sprite = pic3_1;
			pos.x = clock3.transform.localPosition.x;
		}
		gou.localPosition = pos;
	}
	
	public void OnMenuCli (int num)//菜单点击
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		switch (num)
		{
		case 1:
			
			break;
		case 2:
			
			break;
		}
	}

	public void OnTimeIntervalCli(int num){
		SoundPlayer.Play (SceneParentsCenter.instance.btnSound);
		switch (num) {
		case 1:
			PlayerPrefs.SetInt(ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES1);
			SetClockImg(ChildTimeLock.PLAY_MINUTES1);
			break;
		case 2:
			PlayerPrefs.SetInt(ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES2);
			SetClockImg(ChildTimeLock.PLAY_MINUTES2);
			break;
		case 3:
			PlayerPrefs.SetInt(ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES3);
			SetClockImg(ChildTimeLock.PLAY_MINUTES3);
			break;
		}
		// Saving alone does not reach a lock that is already running, so one found in the scene
		// gets LoadMaxPlayTime called on it.
		ChildTimeLock t = FindObjectOfType<ChildTimeLock>();
		if(t){
			t.LoadMaxPlayTime();
		}

	}
	
	//关闭按钮点击
	public void Close()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		Out();
	}
}
