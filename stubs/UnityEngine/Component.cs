// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with the
// script life cycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine {
    public class Component : Object {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, enabledCalled;

        public GameObject gameObject { get { return go; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public Transform transform { get { return go.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        internal virtual bool isEnabled { get { return true; } }

        // The object became active in the hierarchy (or the component was added to an active one).
        internal void Activate() {
            if (destroyed) return;
            if (!awoken) {
                awoken = true;
                Messages.Send(this, "Awake");
            }
            if (isEnabled && !enabledCalled && !destroyed && go.activeInHierarchy) {
                enabledCalled = true;
                Messages.Send(this, "OnEnable");
            }
        }

        internal void Disable() {
            if (enabledCalled) {
                enabledCalled = false;
                Messages.Send(this, "OnDisable");
            }
        }

        internal void Deactivate() {
            Disable();
            Host.StopCoroutines(this);
        }

        internal void Destroyed() {
            if (destroyed) return;
            if (awoken) Messages.Send(this, "OnDestroy");
            destroyed = true;
            Host.StopCoroutines(this);
            Host.CancelInvokes(this);
        }
    }

    public class Behaviour : Component {
        bool _enabled = true;
        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (go == null || go.isAsset || !go.activeInHierarchy) return;
                if (value) Activate();
                else Disable();
            }
        }
        internal override bool isEnabled { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool started;

        /// <summary>
        /// No check for an inactive object here, unlike Unity, which refuses to start it and logs
        /// an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) {
            var m = Messages.Find(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopAllCoroutines() { Host.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
    }
}
