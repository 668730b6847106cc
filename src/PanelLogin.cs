using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录
/// </summary>
public class PanelLogin : MonoBehaviour
{
	
	/// <summary>
	/// 进入动画
	/// </summary>
	internal void In()
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(SceneParentsCenter.screenW, 0, 0);// 由右向左滑动
		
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
}
