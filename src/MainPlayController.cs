/*
 * Drives the main play scene as a state machine of Play, TakePhoto, PhotoPreview and Activation,
 * reachable through a static single instance. Tracking callbacks wired by
 * MainPlayTrackableEventHelper decide whether a card may be tracked, keep the registered cards in
 * order with the newest as current, and push each card's scenery to EnvironmentController. When
 * the last card is lost, its model can stay on screen off-card through OffCardModelController. The
 * photo flow runs Play, TakePhoto and PhotoPreview and steps back through BackButtonPressed, and
 * every state change goes through SetState so DoStateTransition sees the old and new state.
 */
using UnityEngine;
using System.Collections;
using Vuforia;
using System.Collections.Generic;

/// <summary>
/// Controller class about the main play scene's interaction and logic.
/// NOTE: Only one instance is allowed per scene.
/// </summary>
public class MainPlayController : MonoBehaviour {
	public enum State {
		Init,		// step 1. acquire the correct user id
		Play,		// step 2. present the scanner and AR-related content
		TakePhoto,	// step 3. turn on the photo mode
		PhotoPreview,// step 4. preview the photo taken in photo mode
		Activation
	};

	//the maximum number that we will hold loaded textures and models in memory for performance reason.
	const int kMaxCacheTrackedCardCount = 20;

	public MainPlayUI mainPlayUI;
	public Fancy.Screenshot screenshot;

	OffCardModelController _offTargetController;

	/// <summary>
	/// Card target names tracked before activation; created lazily on first use.
	/// </summary>
	string[] _trialCards;

	/// <summary>
	/// Counts register calls since the last memory cleanup.
	/// </summary>
	int _trackedCardCount;

	Vuforia.VuforiaBehaviour vBehaviour;

	/// <summary>
	/// Static, so the main menu can set it before this scene loads.
	/// </summary>
	public static bool defaultShowActive = false;

	private State _state;
	
	/// <summary>
	/// Kept in registration order; when a card is lost, the last remaining one becomes current.
	/// </summary>
	private List<GameObject> _registeredCards = new List<GameObject>();
	private CardModel _currentCardModel = new CardModel();

	static MainPlayController __instance = null;
	public static MainPlayController Instance() { return __instance; }

	OffCardModelController offTargetController {
		get {
			if (_offTargetController == null) {
				_offTargetController = GetComponent<OffCardModelController> ();
			}
			return _offTargetController;
		}
	}

	/// <summary>
	/// Callback from the activation UI; it always returns to Play, and after a success opened from
	/// the menu's activation button it leaves for the main menu one second later.
	/// </summary>
	public void ActivationDidQuitWithActivation(bool withActivation) {
		SetState (MainPlayController.State.Play);
		if (withActivation) {
			
			mainPlayUI.ShowToastWithText ("恭喜您！激活成功！");

			if (defaultShowActive) {
				defaultShowActive = false;
				Invoke ("GotoMainMenu", 1f);
			}

		} else {
			defaultShowActive = false;
		}
	}

	private void GotoMainMenu() {
		Application.LoadLevel ("MainMenu");
	}



	private VuforiaBehaviour GetVuforiaBehaviour() {
		if (vBehaviour == null) {
			vBehaviour = UnityEngine.Object.FindObjectOfType<VuforiaBehaviour>();
		}
		return vBehaviour;
	}

	void Awake () {
		if(__instance != null) { // there can be only one MainPlayController instance at a time in DEMO.
			// Destroy here removes the older controller component, not its GameObject.
			Destroy (__instance);
		}
		__instance = this;
	}

	// Use this for initialization
	void Start () {

		MusicPlayer.Stop (); //Stop the background music in the main menu.
		
		StartCoroutine (FinishVuforiaStart ());
	}

	void OnDestroy () {
		MusicPlayer.PlayMenuMusic();
		__instance = null;
	}

	IEnumerator FinishVuforiaStart() {
		yield return new WaitForEndOfFrame ();

		// _state is still Init, which has no transition to Activation, so the Play-to-Activation
		// setup is run directly and the state assigned by hand.
		if (defaultShowActive) {
			DoStateTransition(State.Play, State.Activation);
			_state = State.Activation;
		} else {
			SetState(MainPlayController.State.Play);
		}
	}

	public ZalveNix.Card GetCurrentCard() {
		return _currentCardModel.card;
	}

	public ModelControl GetCurrentModelControl() {
		return _currentCardModel.modelControl;
	}

	public void ClearOffCardContent() {
		// Does nothing unless a model is currently shown off-card.
		if (offTargetController.IsShowingOffCardModel ()) {
			offTargetController.HideOffCardModel ();
			_currentCardModel.UpdateWithTarget (null);
			mainPlayUI.ChangeUIForCardModel (null);
		}
	}

	/// <summary>
	/// Back steps one level: PhotoPreview to TakePhoto, TakePhoto to Play, Play to the main menu,
	/// and Activation is treated as a cancelled activation.
	/// </summary>
	public void BackButtonPressed() {
		switch(_state) {
		case State.Play:
			Application.LoadLevel ("MainMenu");
			break;
		case State.TakePhoto:
			SetState(State.Play);
			break;
		case State.PhotoPreview:
			SetState(State.TakePhoto);
			break;
		case State.Activation:
  			PritaDex.ActivationController.HideUI();
  			ActivationDidQuitWithActivation(false);
			break;
		default:
			Debug.LogError("Unhandled back button event!");
			break;
		}
	}

	public State GetState() {
		return _state;
	}

	/// <summary>
	/// The transition runs before _state changes, so DoStateTransition sees the old state;
	/// unsupported pairs only log an error, yet the new state is still stored.
	/// </summary>
	public void SetState(State s) {
		if (_state != s) {
			DoStateTransition(_state, s);
			_state = s;
		}
	}
		
	private void DoStateTransition(State oldState, State newState) {
		switch (oldState) {
		case State.Play:
			// Before photo mode the current card's model is shown off-card so it stays in the
			// shot, then every card's AR content is unloaded.
			if(newState == State.TakePhoto) { // only allowed when play state
				mainPlayUI.EnterTakePhotoMode();
				if (!offTargetController.IsShowingOffCardModel()) {
					HandleOffCardModelForTarget (_currentCardModel.cardTarget);
				}
				ClearAllRegistredCards ();
			} else if(newState == State.Activation) {	// only allowed when play state
				 PritaDex.ActivationController.ShowUI(ActivationDidQuitWithActivation);
				 offTargetController.HideOffCardModel();
				 mainPlayUI.SetMainUIVisible(false);
				 mainPlayUI.ChangeUIForCardModel(null);
			} else {
				Debug.LogError ("Something wrong about the state transition logic!");
			}
			break;
		case State.TakePhoto:
			if (newState == State.Play) {
				// reset the camera to the default facing for play states.
				if (CameraDevice.Instance.GetCameraDirection () != CameraDevice.CameraDirection.CAMERA_DEFAULT) {
					SwitchCamera ();
				}
				mainPlayUI.ExitTakePhotoMode ();
				VuforiaTrackingControl.ResetTracking ();
			}
			else if (newState == State.PhotoPreview) {
				// Preview freezes model input and pauses Vuforia; both are restored on returning
				// to TakePhoto.
				offTargetController.inputEnabled = false;
 				//We turn off vuforia processing in preview mode. It preserves battery life and decrease hot temperature
 				GetVuforiaBehaviour().enabled = false;
			} else if(newState == State.Activation) {
				mainPlayUI.ExitTakePhotoMode();
				PritaDex.ActivationController.ShowUI(ActivationDidQuitWithActivation);
				offTargetController.HideOffCardModel();
				mainPlayUI.SetMainUIVisible(false);
				mainPlayUI.ChangeUIForCardModel(null);
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;
		case State.PhotoPreview:
			if (newState == State.TakePhoto) {
				mainPlayUI.HidePhotoPreview ();
				offTargetController.inputEnabled = true;
				GetVuforiaBehaviour().enabled = true;
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;
		case State.Init:
			if (newState == State.Play) {
				// noop for demo. It will go to an initialization screen to confirm device id etc.
				// otherwise it just moves to play.
			} else {
				Debug.LogError("Something wrong about the state transition logic!");
			}
			break;
		case State.Activation:
			if (newState == State.Play) {
				mainPlayUI.SetMainUIVisible(true);
			} else {
				Debug.LogError ("Something wrong about the state transition logic!");
			}
			break;
		default:
			Debug.LogError("Unhandled state transition!");
			break;
		}
	}

	/// <summary>
	/// Activated users may track any card; during activation nothing is tracked; otherwise only
	/// trial names pass, e.g. "zebra" returns true while any other name switches to Activation and
	/// returns false.
	/// </summary>
	public bool ShouldRegisterTrackingImageTarget(GameObject target) {
		if (PritaDex.ActivationStore.Instance.isActivated) {
			return true;
		}

		if (PritaDex.ActivationController.isActivating) {
			return false;
		}

		if (_trialCards == null) {
			_trialCards = new string[]{"giraffe", "xiaobanlong", "elephant", "zebra"};
		}
		foreach(string name in _trialCards) {
			if(name.Equals(target.name)) {
				return true;
			}
		}
		if(_state != State.Activation) {
			SetState (State.Activation);
		}
		return false;
	}
	
	/// <summary>
	/// Only Play registers the card, loads its AR content and makes it current with its scenery
	/// preferred; TakePhoto shows a toast and leaves tracking as is.
	/// </summary>
	public void RegisterTrackingImageTarget(GameObject target) {
		if (GetState () == MainPlayController.State.Play) {
			_registeredCards.Add(target);
			DynamicLoadingARTrackableEventHandler handler = target.GetComponent<DynamicLoadingARTrackableEventHandler>();
			handler.LoadARContent();

			_currentCardModel.UpdateWithTarget(target);
			_currentCardModel.modelControl.showCreatEffect = true; //在每次卡片扫到时播放出现的效果。如果有多个卡片持续被扫到，则只播放一次。 - bug 2991
			offTargetController.HideOffCardModel();
			ZalveNix.Card card = GetCurrentCard();
			if(card != null) {
				EnvironmentController.instance.SetPreferredScenery(card.scenery);
			}
			mainPlayUI.HideOncePanelIfNeeded();
			mainPlayUI.ChangeUIForCardModel(_currentCardModel);
		} else if (GetState () == MainPlayController.State.TakePhoto) {
			//Only change the UI for error scene, DO not disable the AR content and tracking content.
			mainPlayUI.ShowToastWithText("请点击“返回”退出拍照模式，再扫卡片。");
		}
		// Counted in every state; the 21st call exceeds the limit of 20, unloads inactive
		// sceneries and unused assets, and resets the count to 0.
		if(++_trackedCardCount > kMaxCacheTrackedCardCount) {
			EnvironmentController.instance.UnloadUnusedSceneries();
			Resources.UnloadUnusedAssets();
			_trackedCardCount = 0;
		}
	}
	
	/// <summary>
	/// Only Play reacts, and targets never registered are skipped apart from the UI refresh at the
	/// end.
	/// </summary>
	public void UnregisterTrackingImageTarget(GameObject target) {
		if (GetState () == MainPlayController.State.Play) {
			if (_registeredCards.Remove (target)) {
				EnvironmentController environment = EnvironmentController.instance;
				// With no cards left the preference is cleared; during the scenery grace period
				// the current model is dropped, otherwise the lost card's model is shown off-card.
				if (_registeredCards.Count == 0) {
					
					if (environment) {
						
						environment.ResetPreferredScenery();
						if (environment.IsCurrentSceneryVisible ()) {
							_currentCardModel.UpdateWithTarget (null); //Medium term solution; patching bug 2991 & 2984
						} else {
							HandleOffCardModelForTarget (target);
						}
					} else {
						HandleOffCardModelForTarget (target);
					}
				} else {
					
					// Other cards remain, so the most recently registered one becomes current and
					// its scenery is preferred.
					GameObject card = _registeredCards [_registeredCards.Count - 1];
					_currentCardModel.UpdateWithTarget (card);
					ZalveNix.Card magicCard = GetCurrentCard ();
					if (magicCard != null && environment) {
						
						environment.SetPreferredScenery (magicCard.scenery);
					}
				}
				DynamicLoadingARTrackableEventHandler handler = target.GetComponent<DynamicLoadingARTrackableEventHandler> ();
				handler.UnloadARContent ();
			}
			mainPlayUI.ChangeUIForCardModel (_currentCardModel);
		}
	}

	private void ClearAllRegistredCards() { //这是在拍照的时候，将所有的卡片扫描和虚拟模型关闭。防止占用手机的计算资源太多。
		foreach(GameObject card in _registeredCards) {
			DynamicLoadingARTrackableEventHandler handler = card.GetComponent<DynamicLoadingARTrackableEventHandler>();
			handler.UnloadARContent();
		}
		_registeredCards.Clear ();
	}

	/// <summary>
	/// Shows the target's model off-card and makes its control the current one, so UI and input act
	/// on it.
	/// </summary>
	private void HandleOffCardModelForTarget(GameObject target) {
		offTargetController.ShowOffCardModelForTarget (target);
		_currentCardModel.UpdateModelControl (offTargetController.GetOffCardModelControl ());
	}

	public void TakeOneScreenshot() {
		mainPlayUI.SetTakePhotoUIVisible (false);
		if (screenshot) {
			// The save result is delivered by name to ScreenshotDidSave on this GameObject, so
			// that method name must not change.
			screenshot.TakeScreenshot(ScreenshotDidGetSprite, gameObject, "ScreenshotDidSave");
		}
	}

	public void ScreenshotDidGetSprite(Sprite sprite) {
		SetState (MainPlayController.State.PhotoPreview);
		mainPlayUI.ShowPhotoPreviewWithImage (sprite);
	}

	public void ScreenshotDidSave(string success) {
		string result = null;
		// Any reply other than "true" is treated as a failed save.
		if (success.Equals ("true")) {
			result = "照片已保存";
		} else {
			result = "无法保存到系统相册，请在设置里允许“魔法百科”访问“照片”";
		}
		mainPlayUI.ShowToastWithText (result);
	}

	/// <summary>
	/// Switches between the default and front camera by fully stopping, deinitialising,
	/// reinitialising and restarting the device.
	/// </summary>
	public void SwitchCamera() {
		CameraDevice device = CameraDevice.Instance;
		bool isBack = device.GetCameraDirection () == CameraDevice.CameraDirection.CAMERA_DEFAULT;
		device.Stop ();
		device.Deinit ();
		CameraDevice.CameraDirection newDirection = isBack ? CameraDevice.CameraDirection.CAMERA_FRONT : CameraDevice.CameraDirection.CAMERA_DEFAULT;
		device.Init (newDirection);
		device.Start ();
		// The direction is read back after restart and passed to the off-card controller.
		offTargetController.SetUsingDefaultCamera (device.GetCameraDirection () == CameraDevice.CameraDirection.CAMERA_DEFAULT);
	}
}
