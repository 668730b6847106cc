/*
 * Registers for OnShowPaoPao and only then hides itself, so the listener stays registered while
 * inactive and each event's first argument, a bool, sets visibility.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	void Start () 
	{
		EventManager.AddEventListener(CustomEventType.OnShowPaoPao, OnShowPaoPao);	
		gameObject.SetActive (false);
	}
	
	private void OnDestroy()
	{
		EventManager.RemoveEventListener(CustomEventType.OnShowPaoPao, OnShowPaoPao);	
	}
	
	private void OnShowPaoPao(object[] objs)
	{
		bool b = (bool)objs [0];
		gameObject.SetActive(b);
	}
}
