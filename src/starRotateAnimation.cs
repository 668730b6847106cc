/*
 * Orbits the object around fatherTransform's position about its parent's up axis, speed degrees
 * per second.
 */
using UnityEngine;

public class starRotateAnimation : MonoBehaviour
{
    public Transform fatherTransform;
    public float speed;

    void Update()
    {
        gameObject.transform.RotateAround(fatherTransform.position, fatherTransform.parent.up, speed * Time.deltaTime);
    }
}
