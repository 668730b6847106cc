// Stand-in for the Vuforia AR camera SDK: trackables, the Vuforia behaviour, the camera device and trackers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia {
    public interface ITrackableEventHandler {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour {
        public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        string trackableName;
        public string TrackableName {
            get { return trackableName ?? gameObject.name; }
            set { trackableName = value; }
        }
        [field: NonSerialized] public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;
        // readonly: a copy made by Instantiate gets its own empty list, as in Unity.
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) {
            handlers.Add(handler);
        }

        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) {
            return handlers.Remove(handler);
        }

        // Host's call: the camera sees or loses this card.
        public void SetStatus(Status newStatus) {
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (var handler in handlers.ToArray())
                handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public class VuforiaBehaviour : MonoBehaviour {
        readonly List<Action> startedCallbacks = new List<Action>();

        public void RegisterVuforiaStartedCallback(Action callback) {
            startedCallbacks.Add(callback);
        }

        public void UnregisterVuforiaStartedCallback(Action callback) {
            startedCallbacks.Remove(callback);
        }

        void Start() {
            foreach (var callback in startedCallbacks.ToArray())
                callback();
        }
    }

    public class CameraDevice {
        public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

        public static CameraDevice Instance { get; private set; } = new CameraDevice();
        public static void Reset() { Instance = new CameraDevice(); }

        CameraDirection direction = CameraDirection.CAMERA_DEFAULT;
        bool initialized = true, started;

        // Stand-in only: the focus mode last set, for the host and tests to read.
        public FocusMode focusMode { get; private set; } = FocusMode.FOCUS_MODE_NORMAL;

        public bool Init(CameraDirection cameraDirection) {
            if (started) return false;
            direction = cameraDirection;
            initialized = true;
            return true;
        }

        public bool Deinit() {
            if (started || !initialized) return false;
            initialized = false;
            return true;
        }

        public bool Start() {
            if (!initialized || started) return false;
            return started = true;
        }

        public bool Stop() {
            if (!started) return false;
            started = false;
            return true;
        }

        public CameraDirection GetCameraDirection() { return direction; }

        /// <summary>
        /// Every mode is accepted here; on a device, the SDK returns false for a mode the camera
        /// does not support.
        /// </summary>
        public bool SetFocusMode(FocusMode mode) {
            focusMode = mode;
            return true;
        }
    }

    public abstract class Tracker {
        public bool IsActive { get; protected set; }
        public virtual bool Start() { return IsActive = true; }
        public virtual void Stop() { IsActive = false; }
    }

    public class ObjectTracker : Tracker { }

    public class TrackerManager {
        public static TrackerManager Instance { get; private set; } = new TrackerManager();
        public static void Reset() { Instance = new TrackerManager(); }

        readonly Dictionary<Type, Tracker> trackers = new Dictionary<Type, Tracker>();

        public T GetTracker<T>() where T : Tracker {
            if (!trackers.TryGetValue(typeof(T), out var tracker))
                trackers[typeof(T)] = tracker = Activator.CreateInstance<T>();
            return (T)tracker;
        }
    }
}
