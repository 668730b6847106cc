using UnityEngine;
using UnityEngine.UI;
using Fancy ;

public class PhotoPreviewUI : MonoBehaviour {

	public const float kPreviewWidth = 1250 ;
	public const float kPreviewWidth2 = 1400 ;
	
	public Image photoPreviewImage ;
	public Image photoPreviewImage2 ;
	
	
	//
	// @brief: close.
	//
	public void ClosePanel (){
		MainPlayController.Instance().SetState(MainPlayController.State.TakePhoto) ;
	}
	
	//
	// @brief update image for preview.
	//
	public void UpdateWithPhotoSprite(Sprite sprite){
		// update image.
		photoPreviewImage.sprite = sprite ;
		// update the image size.
		photoPreviewImage.GetComponent<RectTransform>().sizeDelta = GetScaledPreviewImageSize(kPreviewWidth) ;
		photoPreviewImage2.GetComponent<RectTransform>().sizeDelta = GetScaledPreviewImageSize(kPreviewWidth2) ;
	}
	
	/// <summary>
	/// Keeps the screen's aspect ratio with the height fixed; on a 1920x1080 screen, 1250 gives a
	/// width of about 2222.
	/// </summary>
	Vector2 GetScaledPreviewImageSize(float myWidth){
		float imageWidth = (float)(Screen.width/((float)Screen.height)*(float)myWidth) ;
		return new Vector2(imageWidth, myWidth) ;
	}

	// @brief share photo to wechat
	public void SharePhotoToWechat(){
		SocialShare.Instance().ShareImageToWeixin(Screenshot.screenshotFilePath) ;
	}

	
	// @brief share photo to wechat moments
	public void SharePhotoToMoments(){
		SocialShare.Instance().ShareImageToWeixinMoments(Screenshot.screenshotFilePath) ;
	}
	
	
}
