/*
 * Parents-center page for sending feedback text and optional contact details to a web endpoint. It
 * uses the same slide-in and main-menu handling as the other pages. Submitting checks the input
 * and the network, then posts both fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 意见反馈
/// </summary>
public class PanelFeedback : MonoBehaviour {

	/// <summary>
	/// 反馈内容
	/// </summary>
	public InputField content;
	
	/// <summary>
	/// 您的联系方式
	/// </summary>
	public InputField contact;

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
	
	public void Submit()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		// Only the content is required; the contact field may be empty.
		if (string.IsNullOrEmpty(content.text))
		{
			DialogAlert.Show("Prefabs/SimpleAlert", transform, "未填写任何信息！", 1f);
			return;
		}

		if (!BTool.IsNetWorkOK)
		{
			DialogAlert.Show("Prefabs/SimpleAlert", transform, "网络不可用，无法提交！", 1f);
			return;
		}
		
		// Sent as form fields "content" and "mobile".
		Dictionary<string, string> parames = new Dictionary<string, string>();
		parames.Add("content", content.text);
		parames.Add("mobile", contact.text);
		Http.Post ("http://www.cardsite.example/Api/feedback", parames);
		
		// Shown once Post returns; no reply or result is checked.
		DialogAlert.Show("Prefabs/SimpleAlert", transform, "提交成功，感谢您的反馈！", 1f);
	}
}
