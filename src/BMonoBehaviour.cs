/*
 * Routes Update to the overridable BUpdate only while the shared static canUpdate is true.
 */
using UnityEngine;

public class BMonoBehaviour : MonoBehaviour
{
	public static bool canUpdate = true;
	
	void Update()
	{
		if(canUpdate)
			BUpdate();
	}
	
	protected virtual void BUpdate()
	{
		
	}	
}
