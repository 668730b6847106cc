using UnityEngine;

public static class DialogAlert
{
	/// <summary>
	/// Puts the prefab under parent with the text and removes it after the given seconds.
	/// </summary>
	public static void Show(string prefabPath, Transform parent, string text, float seconds)
	{
		GameObject go = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
		go.transform.SetParent(parent, false);
		go.GetComponent<Alert>().SetContent(text);
		Object.Destroy(go, seconds);
	}
}
