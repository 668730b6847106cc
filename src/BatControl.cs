/*
 * Each frame, hides objTransform while layer 0 of anim is in the state named animDefaultName, and
 * shows it in any other state.
 */
using UnityEngine;

public class BatControl : MonoBehaviour
{
	public GameObject objTransform;
	public Animator anim;                      
	public string animDefaultName;

	void Update ()
	{
		if (anim.GetCurrentAnimatorStateInfo(0).IsName(animDefaultName)) 
		{
			if (objTransform.activeSelf)
                objTransform.SetActive (false);
		} 
		else 
		{
			if (!objTransform.activeSelf)
                objTransform.SetActive (true);
		}
	}
}
