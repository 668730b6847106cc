/*
 * Play-screen controls for the card in view. They are disabled when no card target is present and
 * enabled with the card's Chinese and English names otherwise. The buttons play sounds on the
 * model that MainPlayController reports as current. The play button's icon follows whether the
 * baike audio is playing, through a stop callback from the model.
 */
using UnityEngine;
using UnityEngine.UI ;

public class PlayPanelUI : MonoBehaviour {
	
	public Button englishButton ;
	public Button chineseButton ;
	public Button playButton ;
	public Text  chineseText ;
	public Text englishText ;
	public Sprite playIcon ;
	public Sprite pauseIcon ;
	
	/// <summary>
	/// A null model and a model without a card target both lead to the disabled state.
	/// </summary>
	public void UpdateUIForCardModel(CardModel cardModel){
		GameObject go = null;
		if (cardModel != null) {
			go = cardModel.cardTarget;
		}
		if (go == null) {
			// disable all buttons.
			englishButton.interactable = false;
			chineseButton.interactable = false;
			playButton.interactable = false;
			chineseText.enabled = false;
			englishText.enabled = false;
			UpdatePlayButtonIcon(false) ;
		} else {
			// enable all buttons.
			englishButton.interactable = true;
			chineseButton.interactable = true;
			playButton.interactable = true;
			chineseText.enabled = true;
			englishText.enabled = true;
			// update text.
			ZalveNix.Card card = cardModel.card ;
			chineseText.text = card.chineseName ;
			englishText.text = card.name ;
			// udpate icon.
			ModelControl _modelControl = cardModel.modelControl;
			if (_modelControl){
				UpdatePlayButtonIcon(_modelControl.IsPlayingBaike()) ;
				// Assignment replaces any earlier handler on this model, so only this panel gets
				// the stop notice.
				_modelControl.baikeDidStopDelegate = new ModelControl.BaikeDidStop(BaikeDidStop) ;
			}
		}
	}

	// @brief: update play button icon with statement.
	void UpdatePlayButtonIcon(bool playing){
		if (playing) {
			playButton.image.sprite = pauseIcon ;
		}else{
			playButton.image.sprite = playIcon ;
		}
	}
	//  @brief: callback from model control.
	public void BaikeDidStop(ModelControl mc){
		// A destroyed or missing model is ignored.
		if (mc){
			Debug.Log("Baike did stop!") ;
			UpdatePlayButtonIcon (false);
		}
	}
	
	//
	// @brief: back button.
	//
	public void BackButtonPressed(){
		Application.LoadLevel("MainMenu");
	}
	
	// @brief: Enter take photo mode.
	public void EnterTakePhotoModeButtonPressed(){
		MainPlayController.Instance().SetState(MainPlayController.State.TakePhoto) ;
	}
	
	// @brief: play sound of chinese.
	public void PlayChineseSoundButtonPressed(){
		// Acts on the controller's current model, not on the model last passed to
		// UpdateUIForCardModel.
		ModelControl _modelControl = MainPlayController.Instance().GetCurrentModelControl();
		if (_modelControl) {
			_modelControl.PlayChineseSound() ;
		}
	}
	
	// @brief: play sound of english.
	public void PlayEnglishSoundButtonPressed(){
		ModelControl _modelControl = MainPlayController.Instance().GetCurrentModelControl();
		if (_modelControl) {
			_modelControl.PlayEnglishSound() ;
		}
	}

	// @brief play statement sound.
	public void PlayStatementSoundButtonPressed() {
		ModelControl _modelControl = MainPlayController.Instance().GetCurrentModelControl();
		if (_modelControl) {
			_modelControl.PlayBaike() ;
			// Reads the state right after PlayBaike, so the icon shows pause or play according to
			// what PlayBaike left running.
			UpdatePlayButtonIcon(_modelControl.IsPlayingBaike()) ;
		}
	}
}
