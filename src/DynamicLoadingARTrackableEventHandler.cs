using UnityEngine;
using Vuforia;


/// <summary>
/// 1 Attached all dynamically loaded target game-object prefabs into Resources folder
/// 2 Attach this script on them.
/// 3 The prefab name should be same with the target name in database.
/// 4 When card is found, prefab will be loaded as augmented reality content
/// 5 When card is missing, ar content will be unloaded
/// </summary>
public class DynamicLoadingARTrackableEventHandler : MonoBehaviour, ITrackableEventHandler, IARControl
{
    #region PUBLIC_MEMBER_VARIABLES
    public string modelPrefabName;
    #endregion PUBLIC_MEMBER_VARIABLES

    #region PROTECTED_MEMBER_VARIABLES
    protected GameObject model;
    protected TrackableBehaviour mTrackableBehaviour;

    #endregion // PROTECTED_MEMBER_VARIABLES
	
    #region AR_SERVICE_DELEGATE
    public DidStartTracking didStartTrackingDelegate;
    public DidStopTracking didStopTrackingDelegate;
    public ShouldStartTracking shouldStartTrackingDelegate;
    #endregion


    #region UNTIY_MONOBEHAVIOUR_METHODS
    protected void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    void OnDestroy()
    {
        if(mTrackableBehaviour)
        {
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
            mTrackableBehaviour = null;
        }
    }
    #endregion UNTIY_MONOBEHAVIOUR_METHODS
    #region PUBLIC_METHODS
    /// <summary>
    /// Only DETECTED, TRACKED and EXTENDED_TRACKED count as found. Every other status is handled as
    /// lost.
    /// </summary>
    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
    #endregion // PUBLIC_METHODS

    /// <summary>
    /// Starts true. The setter hides renderers and colliders, including ones on inactive children,
    /// without unloading the model.
    /// </summary>
    private bool _arVisible = true;
    public bool arContentVisible {
        get { return _arVisible; }
        set { _arVisible = value; SetChildrenVisible(_arVisible); }
    }

    public bool useGameObjectNameAsPrefab = true;
    /// <summary>
    /// Instantiates only when no model exists, so repeated found events do nothing. Visibility is
    /// set to true even when no prefab was found.
    /// </summary>
    public void LoadARContent() {
        if (model == null) {
            GameObject prefab = arPrefab;
            if (prefab) {
                model = Instantiate(prefab) as GameObject;
                // worldPositionStays false keeps the prefab's local position, rotation and scale
                // relative to this target.
                model.transform.SetParent(transform, false);
            }
            _arVisible = true;
        }
    }

    public void UnloadARContent() {
        if (model) {
            Destroy(model);
            model = null;
            // Visibility drops only when a model was actually destroyed.
            _arVisible = false;
        }
    }
    /// <summary>
    /// Forgets the model without destroying it, so the next LoadARContent creates a new one.
    /// </summary>
    public void ResetARContent() {
        model = null;
    }
    public GameObject GetARContent() {
        return model;
    }

    public bool arContentLoaded {
        get { return model != null; }
    }

    public GameObject arPrefab {
        // Loads from Resources on every access. Returns null when no resource has that name.
        get { return Resources.Load<GameObject>(useGameObjectNameAsPrefab?gameObject.name:modelPrefabName); }
    }

    protected void SetChildrenVisible(bool visible) {
        var renderers = GetComponentsInChildren<Renderer>(true);
        var colliders = GetComponentsInChildren<Collider>(true);

        foreach (var component in renderers) {component.enabled = visible;}
        foreach (var component in colliders) {component.enabled = visible;}
    }

    /// @brief Helper method that is invoked once the tracking object has been
    /// found or re-found. It loads the AR content unless a delegate handles it.
    protected void OnTrackingFound()
    {
        // mTrackableBehaviour is set in Start before registering, so it is present when callbacks
        // arrive.
        Debug.Log("Dyn Trackable " + mTrackableBehaviour.TrackableName + " found");
        bool shouldStart = true;
        // The should-start delegate can veto. The did-start delegate replaces the default loading
        // entirely.
        if(shouldStartTrackingDelegate!=null) {
            shouldStart = shouldStartTrackingDelegate(gameObject);
        }

        if(shouldStart) {
            if(didStartTrackingDelegate!=null) {
                didStartTrackingDelegate(gameObject);
            } else {
                LoadARContent();
            }
        }
    }
    /// @brief Helper method that is invoked when the tracking of the object has
    /// been lost. It unloads the AR content unless a delegate handles it.
    protected void OnTrackingLost()
    {
        Debug.Log("Dyn Trackable " + mTrackableBehaviour.TrackableName + " lost");
        // When set, the delegate replaces unloading, and the model stays loaded unless it removes
        // it.
        if(didStopTrackingDelegate!=null) {
            didStopTrackingDelegate(gameObject);
        } else {
            UnloadARContent();
        }
    }

    public delegate void DidStartTracking(GameObject go);
    public delegate void DidStopTracking(GameObject go);
    public delegate bool ShouldStartTracking(GameObject go);
}
