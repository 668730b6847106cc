using UnityEngine;
using UnityEngine.UI ;

public class TakePhotoUI : MonoBehaviour {

	// @brief: close.
	public void ClosePanel(){
		MainPlayController.Instance().SetState(MainPlayController.State.Play) ;
	}

	// @brief: tap to switch camera.
	public void SwitchCamera(){
		MainPlayController.Instance().SwitchCamera() ;
	}

	// @brief: take one screenshot.
	public void TakeOnePhoto(){
		// Moving on to the preview happens inside the controller, not here.
		MainPlayController.Instance().TakeOneScreenshot();	// this also switch states to show preview of photo.
	}

}
