/*
 * Quits on a second Escape or Home press within two seconds of the first; the first press arms
 * canExit, shows a prompt under the object named Canvas, and starts a coroutine that clears
 * canExit after two seconds.
 */
using UnityEngine;
using System.Collections;
using ZalveNix;
public class ExitApp : MonoBehaviour {
	private bool canExit;
	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)){
			if (canExit) {
				Application.Quit ();
			} else {
				canExit = true;
				StartCoroutine (SetCanExit ());
                GameObject loadPic = (GameObject)Instantiate(Resources.Load("ClickAgainExitGame"));
				
				loadPic.transform.parent = GameObject.Find ("Canvas").transform;
				loadPic.transform.localScale = Vector3.one;

                RectTransform rectT = loadPic.GetComponent<RectTransform>();
                if (rectT != null) {
                    rectT.anchoredPosition = Vector2.zero;
                }
			}			
		}
	}
    IEnumerator SetCanExit(){
        yield return new WaitForSeconds(2f);
        canExit = false;
    }
}
