/*
 * Registers for OnShowCloud before hiding itself, so it keeps listening while inactive; each
 * event's first argument, a bool, sets visibility.
 */
using UnityEngine;

public class Cloud : MonoBehaviour 
{
	void Start () 
	{
		EventManager.AddEventListener(CustomEventType.OnShowCloud, OnShowCloud);	
		gameObject.SetActive (false);
	}

	private void OnDestroy()
	{
		EventManager.RemoveEventListener(CustomEventType.OnShowCloud, OnShowCloud);	
	}

	private void OnShowCloud(object[] objs)
	{
		bool b = (bool)objs [0];
		gameObject.SetActive(b);
	}
}
