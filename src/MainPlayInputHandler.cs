/*
 * Creates tap, pan, pinch and Android back handlers, routes the gestures to the sibling
 * OffCardModelController and the back button to MainPlayController.BackButtonPressed. Each frame
 * tap is always polled, pan and pinch only while a model is shown off-card.
 */
using UnityEngine;
using Fancy;

public class MainPlayInputHandler : MonoBehaviour {

	public TapHandler tap;
	public PanHandler pan;
	public PinchHandler pinch;

	public AndroidBackButtonHandler backHandler;

	OffCardModelController offCardModelController;

	// Use this for initialization
	void Start () {
		// Fresh handlers replace anything assigned in the inspector.
		tap = new TapHandler();
		pan = new PanHandler();
		pinch = new PinchHandler();
		backHandler = new AndroidBackButtonHandler();

		// set back button delegate
		if(backHandler != null) {
			// Needs MainPlayController's Awake to have run, since Instance() is dereferenced here.
			backHandler.backButtonDelegate = MainPlayController.Instance().BackButtonPressed;
		}

		offCardModelController = GetComponent<OffCardModelController>();
		if (offCardModelController) {
			tap.touchHandlerDelegate = offCardModelController.SingleTapDidTrigger;
			pan.touchHandlerDelegate = offCardModelController.PanDidTrigger;
			pinch.touchHandlerDelegate = offCardModelController.PinchDidTrigger;
		}
	}

	// Update is called once per frame
	void Update () {
		tap.HandleInputUpdate();
		if (offCardModelController.IsShowingOffCardModel()) {
			pan.HandleInputUpdate();
			pinch.HandleInputUpdate();
		}
		backHandler.HandleUpdate();
	}
}
