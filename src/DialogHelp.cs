/*
 * Instantiates the Prefabs/DialogHelp prefab under a Canvas found in the scene; Close destroys the
 * dialog's whole object.
 */
using UnityEngine;

/// <summary>
/// 帮助对话框
/// </summary>
public class DialogHelp : MonoBehaviour
{
	public static void Show()
	{
		GameObject go = Instantiate(Resources.Load("Prefabs/DialogHelp")) as GameObject;
		Canvas canvas = FindObjectOfType<Canvas>();
		go.transform.SetParent(canvas.transform, false);
	}
	
	public void Close()
	{
		Destroy(gameObject);
	}
}
