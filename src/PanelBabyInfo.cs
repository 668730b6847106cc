/*
 * Shows the baby's name, birthday and sex from PlayerPrefs in the parents center and opens an edit
 * panel for each. Like the other parents-center pages, it slides in and hides the main menu when
 * the slide finishes. Closing cancels an open editor first and leaves the page only when none is
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宝宝信息
/// </summary>
public class PanelBabyInfo : MonoBehaviour {

	/// <summary>
	/// 宝宝名称
	/// </summary>
	public PanelSetName panelSetName;
	
	/// <summary>
	/// 生日设置面板
	/// </summary>
	public PanelSetBirthday panelSetBirthday;
	
	/// <summary>
	/// 性别设置面板
	/// </summary>
	public PanelSetSex panelSetSex;
	
	private Text textName;
	
	private Text textBirthday;
	
	private Text textSex;

	/// <summary>
	/// 进入动画
	/// </summary>
	internal void In()
	{
		// Closes any editor left open, so the page always opens on its list.
		panelSetName.Out();
		panelSetBirthday.Out();
		panelSetSex.Out();
		
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(SceneParentsCenter.screenW, 0, 0);// 由右向左滑动
		
		BTool.Move(transform, Vector3.zero, 0.2f, false, MoveEnd);
		// Fills the labels at once, before the slide finishes.
		Refresh();// 刷新数据
	}
	
	/// <summary>
	/// 移动进入结束
	/// </summary>
	private void MoveEnd()
	{
		SceneParentsCenter.instance.panelMainMenu.Out();// 隐藏前一页面
	}
	
	/// <summary>
	/// 推出
	/// </summary>
	internal void Out()
	{
		gameObject.SetActive(false);
		
		SceneParentsCenter.instance.panelMainMenu.In();//显示前一页面
	}
	
	/// <summary>
	/// Button index from the UI: 1 name, 2 birthday, 3 sex; other values only play the sound.
	/// </summary>
	public void OnMenuCli(int num)
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		switch (num)
		{
		case 1:
			panelSetName.In();
			break;
		case 2:
			panelSetBirthday.In();
			break;
		case 3:
			panelSetSex.In();
			break;
		} 
	}
	
	/// <summary>
	/// Checks the editors in order and cancels only the first one that is open.
	/// </summary>
	public void Close()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		if (panelSetName.gameObject.activeInHierarchy)
		{
			panelSetName.Cancel();
		}
		
		else if (panelSetBirthday.gameObject.activeInHierarchy)
		{
			panelSetBirthday.Cancel();
		}
		
		else if (panelSetSex.gameObject.activeInHierarchy)
		{
			panelSetSex.Cancel();
		}
		
		else
		{
			Out();
		}
	}
	
	/// <summary>
	/// 刷新数据
	/// </summary>
	internal void Refresh()
	{
		// Looks the label up by child path once and keeps it for later refreshes.
		if (!textName) 
		{
			textName = transform.FindChild("Menu1/Text2").GetComponent<Text>();
		}

		string babyName = PlayerPrefs.GetString(SceneParentsCenter.SAVE_NAME);
		if (string.IsNullOrEmpty(babyName))
		{
			textName.text = "未设置";
		}
		else
		{
			textName.text = babyName;
		}
		
		if (!textBirthday) 
		{
			textBirthday = transform.FindChild("Menu2/Text2").GetComponent<Text>();
		}
		
		// A year of 0 means no birthday is saved, and then the label keeps its current text.
		int year = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_YEAR, 0);
		int month = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_MONTH);
		int day = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_DAY);
		
		if (year != 0)
		{
			textBirthday.text = year + "-" + month + "-" + day;
		}
		
		if (!textSex) 
		{
			textSex = transform.FindChild("Menu3/Text2").GetComponent<Text>();
		}
		
		// Defaults to 1 when unset, so the first label shows until sex is chosen.
		int babySex = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_SEX, 1);
		textSex.text = babySex == 1 ? "小王子" : "小公主";
	}
}
