/*
 * On a short click while the animator is in its default state, moves the object up its local y
 * axis for half of timeFly and back down for the rest, then snaps it to the pose saved when the
 * flight began.
 */
using UnityEngine;

public class InsectFly : MonoBehaviour
{
    private Transform objTransform;          
	private Vector3 objPoint;
	private Vector3 objRoutate;
	public float speedFly;                 
	public float timeFly;              
	private float myTime;                     
	private bool flyControl;                  
	private bool setPoint;                     
	public Animator anim;                      
	public string animDefaultName;              
	private float myTimeMouseDown;

	void Start()
	{
		objTransform = gameObject.transform;
		objPoint = objTransform.localPosition;
		objRoutate = objTransform.localEulerAngles;
	}
	void Update()
	{
        // While Global.IsOnModelSlide is set, this accumulates press time; OnMouseUp ignores
        // presses longer than half a second, then clears the timer.
        if (Global.IsOnModelSlide)
        {
            myTimeMouseDown += Time.deltaTime;
        }

		if (flyControl) 
		{
			if(!setPoint)
			{
				setPoint = true;
				objPoint = objTransform.localPosition;
				objRoutate = objTransform.localEulerAngles;
			}

			myTime += Time.deltaTime;
			
			if(myTime<timeFly/2)
			{
				objTransform.Translate(0f,speedFly*Time.deltaTime,0f,Space.Self);
			}
			else
			{
                
                objTransform.Translate(0f, -speedFly * Time.deltaTime, 0f, Space.Self);
			}
			if(myTime>=timeFly)
			{
				flyControl = false;
				setPoint = false;
				// Restoring the saved pose removes drift, since unequal frame times make the up
				// and down steps cancel only approximately.
				objTransform.localPosition = objPoint;
				objTransform.localEulerAngles = objRoutate;
			}
		}
	}

	void OnMouseUp()
	{
		if (myTimeMouseDown <= 0.5f && !flyControl) 
		{
			if (anim.GetCurrentAnimatorStateInfo(0).IsName(animDefaultName)) 
			{
				flyControl = true;
				myTime = 0;
			} 

		}
		myTimeMouseDown = 0;
	}
}
