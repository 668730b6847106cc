/*
 * Shows at most one activation panel and posts the trimmed code with the device id; the panel ends
 * with a result passed to the callback given to ShowUI. The static panel and quitCallback are
 * shared, and ShowUI stores a new callback even when the panel already exists, replacing the
 * earlier one. A reply whose trimmed text is exactly "activated" with no error is stored as
 * activation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PritaDex
{
	/// <summary>
	/// 激活面板: sends the activation code with the device id to the licence server.
	/// </summary>
	public class ActivationController : MonoBehaviour
	{
		public delegate void ActivationDidQuit(bool withActivation);
		
		public InputField codeInput;
		public Text messageText;
		
		static ActivationController panel;
		static ActivationDidQuit quitCallback;
		
		/// <summary>
		/// Holds from ShowUI until HideUI (or until the panel is gone with its scene).
		/// </summary>
		public static bool isActivating
		{
			get { return panel != null; }
		}
		
		public static void ShowUI(ActivationDidQuit callback)
		{
			quitCallback = callback;
			if (!panel)
			{
				GameObject go = Instantiate(Resources.Load("Prefabs/ActivationPanel")) as GameObject;
				go.transform.SetParent(FindObjectOfType<Canvas>().transform, false);
				panel = go.GetComponent<ActivationController>();
			}
		}
		
		public static void HideUI()
		{
			if (panel)
				Destroy(panel.gameObject);
			panel = null;
			quitCallback = null;
		}
		
		public void Activate()
		{
			string code = codeInput.text == null ? "" : codeInput.text.Trim();
			if (code.Length == 0)
			{
				messageText.text = "请输入激活码";
				return;
			}
			
			Dictionary<string, string> form = new Dictionary<string, string>();
			form.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
			form.Add("code", code);
			Http.Post(RestHttp.activateProductPostURL(), form, ActivateDidAnswer);
		}
		
		void ActivateDidAnswer(WWW www)
		{
			// Only the licence server's acceptance activates.
			bool accepted = string.IsNullOrEmpty(www.error) && www.text != null && www.text.Trim() == "activated";
			if (accepted)
				ActivationStore.Instance.SetActivated();
			
			// The store is updated before this check, so an acceptance that arrives after the
			// panel was destroyed still counts, but no callback runs.
			if (!this)
				return;// 面板已关闭
			
			if (!accepted)
			{
				messageText.text = "激活失败，请检查激活码或网络";
				return;
			}
			
			Quit(true);
		}
		
		public void Close()
		{
			Quit(false);
		}
		
		static void Quit(bool withActivation)
		{
			// The callback is read before HideUI clears it, so it still runs once after the panel
			// is gone.
			ActivationDidQuit callback = quitCallback;
			HideUI();
			if (callback != null)
				callback(withActivation);
		}
	}
}
