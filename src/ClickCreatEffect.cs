/*
 * Each click instantiates EffectObject under this object's parent at local zero, with no rotation
 * and unit scale; while i is set, Update fakes a click every 4 seconds.
 */
using UnityEngine;

public class ClickCreatEffect : MonoBehaviour
{
	public bool i;
	private float autoClickTimer;
	public GameObject EffectObject;

	void OnMouseDown()
	{
		GameObject effect = (GameObject)Instantiate (EffectObject);
		effect.transform.parent = gameObject.transform.parent;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localEulerAngles = Vector3.zero;
		effect.transform.localScale = Vector3.one;
	}

	void Update ()
	{
		if (i) 
		{
			autoClickTimer += Time.deltaTime;
			if(autoClickTimer>4f)
			{
				autoClickTimer = 0f;
				OnMouseDown();
			}
		}
	}
}
