/*
 * Lets the user pick boy or girl, showing the chosen button with its first sprite. The choice is
 * held in sex until Confirm saves it to PlayerPrefs and refreshes the baby info panel. Cancel only
 * hides the panel, so the next In reloads the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSetSex : MonoBehaviour 
{
	public Transform plate;
	public Image btnBoy;
	public Image btnGirl;
	public Sprite btnBoy1Tex;
	public Sprite btnBoy2Tex;
	public Sprite btnGirl1Tex;
	public Sprite btnGirl2Tex;
	
	int sex = 1;
	
	internal void In()//in主菜单界面 移进 
	{
		gameObject.SetActive(true);
		
		// Place the plate 800 units below, then move it back to zero so it rises into view.
		BTool.MoveUIAnchored(plate, new Vector3(0,-800,0));
		BTool.MoveUIAnchored(plate, Vector2.zero, 0.2f);
		
		sex = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_SEX, 1);
		ChangeBtn(sex);
	}
	
	void ChangeBtn(int _sex)//切换性别按钮
	{
		sex = _sex;
		
		// Only 1 means boy; any other stored value shows the girl button as selected.
		if(sex == 1)
		{
			btnBoy.sprite = btnBoy1Tex;
			btnGirl.sprite = btnGirl2Tex;
		}
		else
		{
			btnBoy.sprite = btnBoy2Tex;
			btnGirl.sprite = btnGirl1Tex;
		}	
	}
	
	internal void Out()//out主菜单界面 移出
	{
		gameObject.SetActive(false);
	}
	
	//切换性别按钮点击
	public void OnBtnCli(int _sex)
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		ChangeBtn(_sex);
	}
	
	//关闭按钮点击
	public void Cancel()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		Out();
	}
	
	//确定按钮点击
	public void Confirm()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		PlayerPrefs.SetInt(SceneParentsCenter.SAVE_SEX, sex);
		
		SceneParentsCenter.instance.panelBabyInfo.Refresh();
		
		Out();
	}	
}
