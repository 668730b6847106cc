/*
 * Destroys its own GameObject MyTime seconds after it starts.
 */
using UnityEngine;

public class DeleteOneself : MonoBehaviour 
{
	public float MyTime;

	void Start () 
	{
        Destroy(gameObject, MyTime);
	}
}
