/*
 * Shows the app's about page in the parents center, with version and build text. It slides in over
 * the main menu and hides that menu once the slide ends; closing shows the menu again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAbout : MonoBehaviour {

	public Text versionText;

	void Start () {
		versionText.text = "《魔法百科》版本号：V"+CurrentBundleVersion.version + " (build "+ CurrentBundleVersion.build+ ")";
	}
	
	/// <summary>
	/// 进入动画
	/// </summary>
	internal void In()
	{
		gameObject.SetActive(true);
		// Starts one screen width to the right, then moves to the center over 0.2 seconds.
		transform.localPosition = new Vector3(SceneParentsCenter.screenW, 0, 0);// 由右向左滑动
		
		// MoveEnd runs only after the slide, so the main menu stays visible behind the panel
		// during the animation.
		BTool.Move(transform, Vector3.zero, 0.2f, false, MoveEnd);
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
	
	public void Close()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		Out();
	}


	public void OpenURL() {
		Application.OpenURL ("http://www.cardsite.example/cards/") ;
	}
}
