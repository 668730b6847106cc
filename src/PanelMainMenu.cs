/*
 * Root page of the parents center. It opens the sub-pages by button index, shows the current
 * play-time limit, and shows an unlock-now button only while ChildTimeLock reports that time is
 * up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家长中心主菜单
/// </summary>
public class PanelMainMenu : MonoBehaviour
{
	public GameObject btnUnlockNow;

	private Text textLockTime;

	/// <summary>
	/// 进入
	/// </summary>
	internal void In()
	{
		gameObject.SetActive(true);

		Refresh();
		
		// Re-evaluated on each entry, so it shows only after play time runs out and before an
		// unlock.
		btnUnlockNow.SetActive(ChildTimeLock.timeIsUp);
	}
	
	/// <summary>
	/// 推出
	/// </summary>
	internal void Out()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Indices 1 to 7 map to the sub-pages; 6 only logs, and other values only play the sound.
	/// </summary>
	public void OnMenuCli(int num)
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);

		switch (num)
		{
		case 1:
			SceneParentsCenter.instance.panelLogin.In();
			break;
		case 2:
			SceneParentsCenter.instance.panelBabyInfo.In();
			break;
		case 3:
			SceneParentsCenter.instance.panelSetRest.In();
			break;
		case 4:
			SceneParentsCenter.instance.panelHelp.In();
			break;
		case 5:
			SceneParentsCenter.instance.panelAbout.In();
			break;
		case 6:
			Debug.Log("检查更新");
			break;
		case 7:
			SceneParentsCenter.instance.panelFeedback.In();
			break;
		}
	}
	
	public void Back()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		SceneParentsCenter.ExitParentsCenter();
	}

	public void UnlockNow()
	{
		ChildTimeLock.Unlock();
	}

	internal void Refresh()
	{
		if (!textLockTime) 
		{
			textLockTime = transform.FindChild("Menu3/Text2").GetComponent<Text>();
		}
		
		// Uses the same default of PLAY_MINUTES1 as ChildTimeLock, so an unset limit shows 15.
		int minutes = PlayerPrefs.GetInt(ChildTimeLock.kMaxPlayTime, ChildTimeLock.PLAY_MINUTES1);
		
		textLockTime.text = "每隔"+minutes + "分钟休息一次";
	}
}
