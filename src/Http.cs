using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Form POSTs, each waited on in a coroutine of one lasting object so that no frame blocks.
/// </summary>
public class Http : MonoBehaviour
{
	static Http instance;
	
	public static void Post(string url, Dictionary<string, string> form)
	{
		Post(url, form, null);
	}
	
	public static void Post(string url, Dictionary<string, string> form, System.Action<WWW> callback)
	{
		WWWForm wwwForm = new WWWForm();
		foreach (KeyValuePair<string, string> field in form)
			wwwForm.AddField(field.Key, field.Value);
		
		if (!instance)
		{
			GameObject go = new GameObject("Http");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Http>();
		}
		instance.StartCoroutine(Wait(new WWW(url, wwwForm), callback));
	}
	
	static IEnumerator Wait(WWW www, System.Action<WWW> callback)
	{
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error))
			Debug.LogWarning(www.error);
		if (callback != null)
			callback(www);
	}
}
