using UnityEngine;

public class limitEffect : MonoBehaviour {

	// Update is called once per frame
	void Update ()
    {
        // Pins the object to its parent's origin every frame, overriding any movement from
        // animation.
        gameObject.transform.localPosition = Vector3.zero;
	}
}
