using UnityEngine;
using UnityEngine.UI;
using Fancy ;

public class PhotoPreviewUI : MonoBehaviour {

	public const float kPreviewHeight = 1250 ;
	public const float kPreviewHeight2 = 1400 ;
	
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
		photoPreviewImage.GetComponent<RectTransform>().sizeDelta = GetScaledPreviewImageSize(kPreviewHeight) ;
		photoPreviewImage2.GetComponent<RectTransform>().sizeDelta = GetScaledPreviewImageSize(kPreviewHeight2) ;
	}
	
	/// <summary>
	/// Keeps the screen's aspect ratio with the height fixed; on a 1920x1080 screen, 1250 gives a
	/// width of about 2222.
	/// </summary>
	Vector2 GetScaledPreviewImageSize(float height){
		float imageWidth = Screen.width / (float)Screen.height * height ;
		return new Vector2(imageWidth, height) ;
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
