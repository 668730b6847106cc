using UnityEngine;

public class MainPlayUI : MonoBehaviour {
	
	public GameObject mainPanel;
	public GameObject textPanel;
	public GameObject onlyOncePanel ;
	public Object takePhotoPanelPrefab ;
	public Object previewPanelPrefab ;
    public Object toastPanelPrefab;

	// canvas stuffs.
	private Canvas _canvas;
	// take photo panel.
	private GameObject _takePhotoPanel;
	// preview panel.
	private GameObject _previewPanel;
	// play panel.
    private PlayPanelUI playPanelUI;
	
	/// <summary>
	/// Gets the canvas.
	/// </summary>
	/// <returns>The canvas.</returns>
	Canvas GetCanvas(){
		if (_canvas == null){
			_canvas = FindObjectOfType<Canvas>() ;
		}
		return _canvas ;
	}


	/// <summary>
	/// Property for taking photo panel.
	/// </summary>
	/// <value>The take photo panel.</value>
	GameObject takePhotoPanel{
		get{
			// Created on first access and parented under the scene canvas; worldPositionStays
			// false keeps the prefab's own layout instead of its world placement.
			if (_takePhotoPanel == null) {
				_takePhotoPanel = Instantiate (takePhotoPanelPrefab) as GameObject ;
				_takePhotoPanel.transform.SetParent(GetCanvas().transform,false) ;
			}
			return _takePhotoPanel ;
		}
	}

	GameObject previewPanel{
		get{
			// Same lazy creation as the take-photo panel, so the preview panel exists only once a
			// photo has been shown.
			if (_previewPanel == null){
				_previewPanel = Instantiate (previewPanelPrefab) as GameObject ;
				_previewPanel.transform.SetParent(GetCanvas().transform,false) ;
			}
			return _previewPanel ;
		}
		
	}
	
	

	/// <summary>
	/// Starts with no card, so every play control begins disabled until a card is recognised.
	/// </summary>
	void Start () {
		if (playPanelUI == null) {
			playPanelUI = mainPanel.GetComponent<PlayPanelUI>();
			if (playPanelUI == null) {
				Debug.LogError("Failed to find component \"PlayPanelUI!\"") ;
			}
		}
		// Runs even when the lookup above failed, so a missing PlayPanelUI throws here right after
		// the error log.
		playPanelUI.UpdateUIForCardModel (null) ;
	}

    /// <summary>
    /// Change the UI appearance for given card.
    /// </summary>
    /// <param name="cardModel">Card model.</param>
    public void ChangeUIForCardModel(CardModel cardModel)
    {
        // Before Start has found the play panel, card changes are dropped.
        if (playPanelUI != null)
        {
            playPanelUI.UpdateUIForCardModel(cardModel);
        }
    }
    

    /// <summary>
    /// The once-only panel is destroyed outright rather than hidden, so later calls do nothing.
    /// </summary>
    public void HideOncePanelIfNeeded() {
        if (onlyOncePanel != null)
        {
            Destroy(onlyOncePanel);
            onlyOncePanel = null;
        }
    }


	public void SetMainUIVisible(bool visible){
		if (mainPanel) {
			mainPanel.SetActive(visible) ;
		}
	}

	public void SetTakePhotoUIVisible(bool visible){
		// Reading the property creates the panel if needed, so this check is true whenever the
		// prefab instantiates.
		if (takePhotoPanel) {
			takePhotoPanel.SetActive(visible) ;
		}
	}

    /// <summary>
    /// Show toast with text in it.
    /// </summary>
    /// <param name="text">Text.</param>
    public void ShowToastWithText(string text) {
        // Each call makes a fresh toast, which destroys itself after its delay, so several can be
        // on screen at once.
        GameObject toastPanel = Instantiate(toastPanelPrefab) as GameObject;
        if (toastPanel)
        {
            toastPanel.transform.SetParent(GetCanvas().transform, false);
            ToastPanelUI toastPanelUI = toastPanel.GetComponent<ToastPanelUI>();
            toastPanelUI.ShowTextContent(text);
        }
    }

	public void EnterTakePhotoMode (){
		mainPanel.SetActive(false) ;
		takePhotoPanel.SetActive(true) ;
	}

	public void ExitTakePhotoMode (){
		mainPanel.SetActive(true) ;
		takePhotoPanel.SetActive(false) ;
	}

	// @brief: show the preview panel with image after taking one photo.
	public void ShowPhotoPreviewWithImage(Sprite photo){
		takePhotoPanel.SetActive(false) ;
		previewPanel.SetActive(true) ;
		previewPanel.GetComponent<PhotoPreviewUI>().UpdateWithPhotoSprite(photo) ;
	}

	// @brief hide the preview UI for taking photo.
	public void HidePhotoPreview(){
		takePhotoPanel.SetActive(true) ;
		previewPanel.SetActive(false) ;
	}

	public bool IsPhotoPreviewShown(){
		// Reads the field, not the property, so asking never creates the preview panel.
		return _previewPanel != null && _previewPanel.activeSelf ;
	}
}
