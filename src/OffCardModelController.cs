/*
 * Shows a model built from an AR target's prefab away from its card and lets touch gestures
 * inspect it. The model sits in a hierarchy that is built on first use under this object. A
 * translation root holds the position, which panning moves and pinching pushes along z. A vertical
 * rotation root under it holds the pitch. The model's own local y angle holds the yaw. The gesture
 * handlers act only while inputEnabled is set and the handler is the matching one from
 * MainPlayInputHandler. While a model is shown, Fish.canFishWander stays false; hiding, replacing
 * or destroying the model sets it back to true.
 */
using UnityEngine;
using Fancy;

public class OffCardModelController : MonoBehaviour
{
	public Camera vCamera;

	MainPlayInputHandler inputHandler;
	
	/// <summary>
	/// Pitch limits in degrees for the default camera; the flipped camera uses the mirrored range
	/// -30 to 70.
	/// </summary>
	const float kMinVerticalAngle = -70f;
	const float kMaxVerticalAngle = 30f;

	/// <summary>
	/// Extra height given to the translation root while the vertical rotation is flipped.
	/// </summary>
	const float kFlippedOffsetY = 0.5f;

	/// <summary>
	/// Both flags are set together by SetUsingDefaultCamera and are true for a non-default camera;
	/// they reverse the drag direction.
	/// </summary>
	bool _horizontalRotationFlipped;
	bool _verticalRotationFlipped;

	Transform _translationRoot;
	Transform _verticalRotationRoot;

	const float _defaultZ = 1.5f;

	/// <summary>
	/// Allowed local z of the translation root under pinch zoom.
	/// </summary>
	const float kMinZoomZValue = 0.8f;
	const float kMaxZoomZValue = 3f;

	Transform _offCardModel;

	ModelControl _modelControl;

	Fancy.DeviceAdapter deviceAdapter = new Fancy.DeviceAdapter ();

	public bool inputEnabled = true;

	// Use this for initialization
	void Start ()
	{
		inputHandler = GetComponent<MainPlayInputHandler> ();
	}

	/// <summary>
	/// Restores fish wandering if the controller is destroyed while a model is still shown.
	/// </summary>
	void OnDestroy ()
	{
		Fish.canFishWander = true;
	}

	/// <summary>
	/// Built on first access as an unnamed child of this object.
	/// </summary>
	Transform translationRoot {
		get {
			if (_translationRoot == null) {
				var obj = new GameObject ();
				obj.transform.SetParent (gameObject.transform, false);

				_translationRoot = obj.transform;
			}

			return _translationRoot;
		}
	} 

	/// <summary>
	/// Built on first access under translationRoot, so reading it also builds that parent.
	/// </summary>
	Transform verticalRotationRoot {
		get {
			if (_verticalRotationRoot == null) {
				var obj = new GameObject ();
				obj.transform.SetParent (translationRoot, false);

				_verticalRotationRoot = obj.transform;
			}

			return _verticalRotationRoot;
		}
	}

	/// <summary>
	/// Sets the starting pose and needs _offCardModel set. With the flipped camera the root sits at
	/// y 0.2 instead of -0.3, and the pitch becomes 15 with a 180 roll instead of -15.
	/// </summary>
	void ResetTransform ()
	{
		var t = translationRoot;

		t.localPosition = new Vector3 (0f, _verticalRotationFlipped ? -0.3f + kFlippedOffsetY : -0.3f, _defaultZ);
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;

		t = verticalRotationRoot;
		t.localPosition = Vector3.zero;
		t.localEulerAngles = _verticalRotationFlipped ? new Vector3 (15f, 0f, 180f) : new Vector3 (-15f, 0f, 0f);
		t.localScale = Vector3.one;

		_offCardModel.localEulerAngles = new Vector3 (0f, 45f, 0f);
	}

	public void SetUsingDefaultCamera (bool usingDefaultCamera)
	{
		_horizontalRotationFlipped = !usingDefaultCamera;
		// old holds the previous usingDefaultCamera, so the pose is changed only when the mode
		// really changes, never twice in a row.
		var old = !_verticalRotationFlipped;
		_verticalRotationFlipped = !usingDefaultCamera;

		if (_offCardModel != null && old != usingDefaultCamera) {
			// Mirrors the pitch and sets the roll to match; y moves by the same kFlippedOffsetY
			// that ResetTransform adds, so both paths agree.
			var e = verticalRotationRoot.localEulerAngles;
			e.x = -e.x;
			e.z = usingDefaultCamera ? 0f : 180f;
			verticalRotationRoot.localEulerAngles = e;

			var p = translationRoot.localPosition;
			if (usingDefaultCamera) {
				p.y -= kFlippedOffsetY;
			} else {
				p.y += kFlippedOffsetY;
			}
			translationRoot.localPosition = p;
		}
	}

	public void SingleTapDidTrigger (TouchHandler handler)
	{
		if (inputEnabled && handler == inputHandler.tap) {
			// Casts a ray from the first touch. A hit on a ModelControl plays its click animation;
			// a miss asks this object's CameraAutofocus to refocus.
			var ray = vCamera.ScreenPointToRay(Input.GetTouch(0).position);
			var hitInfo = new RaycastHit();

			if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider.gameObject) {
				var model = hitInfo.collider.gameObject.GetComponent<ModelControl>();
				if (model) {
					model.PlayClickAnimation();
				}
			} else {
				var camAutofocus = this.GetComponent<CameraAutofocus>();
				camAutofocus.TriggerCameraFocus();
			}
		}
	}

	public void PanDidTrigger (TouchHandler handler)
	{
		if (inputEnabled && handler == inputHandler.pan) {
			var pan = inputHandler.pan;
			// One finger rotates the model and two fingers move it; any other count does nothing.
			if (pan.touchCount == 1) {
				var amount = pan.deltaPosition;

				var offEuler = _offCardModel.localEulerAngles;

				if (_horizontalRotationFlipped) {
					// The flipped camera reverses the sign of the horizontal turn.
					offEuler.y += amount.x * deviceAdapter.touchRotateSpeed;
				} else {
					offEuler.y -= amount.x * deviceAdapter.touchRotateSpeed;
				}

				offEuler.y = RestrictAngleRange(offEuler.y);

				_offCardModel.localEulerAngles = offEuler;

				// localEulerAngles returns 0 to 360, so values over 180 become negative before the
				// clamp; for example, 350 becomes -10, which lies inside -70..30.
				var vEuler = verticalRotationRoot.localEulerAngles;

				if (_verticalRotationFlipped) {
					vEuler.x -= amount.y * deviceAdapter.touchRotateSpeed;

					if (vEuler.x > 180f) {
						vEuler.x -= 360f;
					}

					vEuler.x = Mathf.Clamp (vEuler.x, -kMaxVerticalAngle, -kMinVerticalAngle);
				} else {
					vEuler.x += amount.y * deviceAdapter.touchRotateSpeed;

					if (vEuler.x > 180f) {
						vEuler.x -= 360f;
					}

					vEuler.x = Mathf.Clamp (vEuler.x, kMinVerticalAngle, kMaxVerticalAngle);
				}

				verticalRotationRoot.localEulerAngles = vEuler;

			} else if (pan.touchCount == 2) {
				// Maps the last and current touch points to world space at the root's own screen
				// depth, so the model moves by the world distance the fingers cover at that depth.
				var originalZ = translationRoot.localPosition.z;
				var position = translationRoot.position;
				var positionOnScreen = vCamera.WorldToScreenPoint(position);

				var lastTouchPosition = pan.lastPosition;
				var currentTouchPosition = pan.currentPosition;

				var lastInWorld = vCamera.ScreenToWorldPoint(new Vector3(lastTouchPosition.x, lastTouchPosition.y, positionOnScreen.z));
				var currentInWorld = vCamera.ScreenToWorldPoint(new Vector3(currentTouchPosition.x, currentTouchPosition.y, positionOnScreen.z));
				var offset = currentInWorld - lastInWorld;
				position += offset;

				translationRoot.position = position;

				// A world-space move can change local z; restoring it keeps panning from changing
				// the pinch zoom.
				var lp = translationRoot.localPosition;
				lp.z = originalZ;
				translationRoot.localPosition = lp;
			}
		}
	}

	public void PinchDidTrigger (TouchHandler handler)
	{
		if (inputEnabled) {
			var p = inputHandler.pinch;
			if (p == handler) {
				var pos = translationRoot.localPosition;
				// The change in pinch distance, scaled by the device zoom speed, moves the model
				// along local z within 0.8 to 3.
				pos.z += p.deltaTouchDistance * deviceAdapter.touchZoomSpeed;
				pos.z = Mathf.Clamp (pos.z, kMinZoomZValue, kMaxZoomZValue);
				translationRoot.localPosition = pos;
			}
		}
	}

	/// <summary>
	/// Wraps any angle into [0, 360): -30 gives 330, and 725 gives 5.
	/// </summary>
	float RestrictAngleRange (float angle)
	{
		while (angle < 0f) {
			angle += 360f;
		}
		while (angle >= 360f) {
			angle -= 360f;
		}

		return angle;
	}

	/// <summary>
	/// Any model already shown is destroyed and its references are cleared first. A target without
	/// a DynamicLoadingARTrackableEventHandler or an arPrefab therefore ends with no model shown.
	/// </summary>
	public void ShowOffCardModelForTarget (GameObject target)
	{
		if (target == null) {
			return;
		}

		if (_offCardModel != null) {
			Debug.LogError ("Create the focus model more than once!");
			Destroy (_offCardModel.gameObject);
			Fish.canFishWander = true;
		}
		_offCardModel = null;
		_modelControl = null;
		var dh = target.GetComponent<DynamicLoadingARTrackableEventHandler> ();
		if (dh) {
			var p = dh.arPrefab;
			if (p) {
				// Parented without keeping world position, so the copy's local pose applies under
				// the rotation root before ResetTransform sets its yaw.
				var obj = GameObject.Instantiate (p, Vector3.zero, Quaternion.identity) as GameObject;
				if (obj) {
					obj.transform.SetParent (verticalRotationRoot, false);
					_offCardModel = obj.transform;

					_modelControl = obj.GetComponentInChildren<ModelControl> ();
					if (_modelControl) {
						// The shown copy plays no start sound, is centred, and hides its
						// environment.
						_modelControl.noPlaySoundOnStart = true;
						_modelControl.PutModelAtCenter ();
						_modelControl.SetEnvironmentVisible (false);
					}

					ResetTransform ();

					Fish.canFishWander = false;
				}
			}
		}
	}

	public void HideOffCardModel ()
	{
		if (_offCardModel != null) {
			Destroy (_offCardModel.gameObject);
			_offCardModel = null;
			_modelControl = null;

			Fish.canFishWander = true;
		}
	}

	public bool IsShowingOffCardModel ()
	{
		return _offCardModel != null;
	}

	public ModelControl GetOffCardModelControl ()
	{
		return _modelControl;
	}
}
