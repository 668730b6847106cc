/*
 * Holds the object at its local origin with a 90-degree y rotation when clicked and on every frame
 * its animator plays Base Layer.Run.
 */
using UnityEngine;

public class robotControl : MonoBehaviour {

    public Animator animator;

	// Use this for initialization
	void Start () {
        // Replaces any Animator assigned in the Inspector with the one found on this object.
        animator = GetComponent<Animator>();
	}
	
    void OnMouseDown()
    {
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = new Vector3(0,90,0);
    }

	// Update is called once per frame
	void Update ()
    {
	    if (animator)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run"))
            {
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
            }
        }
	}
}
