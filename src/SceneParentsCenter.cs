/*
 * Controls the parents center scene. Awake publishes this object as the static instance the panels
 * use, and works out the canvas width from the CanvasScaler. ChildTimeLock is flagged while the
 * scene exists. Start shows the main menu and unlock panels and hides the others. Leaving loads
 * Lock if time is up, otherwise MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneParentsCenter : MonoBehaviour
{
	
	/// <summary>
	/// PlayerPrefs keys shared with the panels, such as SAVE_SEX in PanelSetSex.
	/// </summary>
	internal const string SAVE_NAME = "name";
	internal const string SAVE_BIRTHDAY_YEAR = "year";
	internal const string SAVE_BIRTHDAY_MONTH = "month";
	internal const string SAVE_BIRTHDAY_DAY = "day";
	internal const string SAVE_SEX = "sex";
	
	public PanelMainMenu panelMainMenu;//主菜单面板
	public PanelLogin panelLogin;//登陆面板
	public PanelBabyInfo panelBabyInfo;//宝宝信息面板
	public PanelSetRest panelSetRest;//休息设置面板
	public PanelHelp panelHelp;//帮助面板
	public PanelAbout panelAbout;//关于面板
	public PanelUnlock panelUnlock;//解锁面板
	public PanelFeedback panelFeedback;//反馈面板
	
	public AudioClip btnSound;//按钮音效
	
	internal static SceneParentsCenter instance;//子场景实例
	
	internal static float screenW;//画布宽
	
	void Awake()
	{
		instance = this;
		
		CanvasScaler cs = FindObjectOfType(typeof(CanvasScaler)) as CanvasScaler;
		// Width at the reference height, keeping the screen's aspect ratio: a reference height of
		// 720 on a 1920x1080 screen gives 720*1920/1080 = 1280.
		screenW = cs.referenceResolution.y * Screen.width / Screen.height;
		
		ChildTimeLock.currSceneIsParentscenterOrLock =  true;
	}
	
	void OnDestroy(){
		ChildTimeLock.currSceneIsParentscenterOrLock =  false;
	}
	
	void Start ()//开始之前(初始化)
	{
		panelMainMenu.In();
		panelLogin.Out();
		panelBabyInfo.Out();
		panelSetRest.Out();
		panelHelp.Out();
		panelAbout.Out();
		panelFeedback.Out();
		panelUnlock.In();
	}

	
	internal static void ExitParentsCenter(){
		if(ChildTimeLock.timeIsUp){

			Application.LoadLevel("Lock");
		}else{
			
			Application.LoadLevel("MainMenu");
		}
	}
}
