// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation and copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), Host.buildingAssets) {
            foreach (var t in components) {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        GameObject(string name, bool rect, bool asset) {
            this.name = name;
            isAsset = asset;
            Attach(rect ? new RectTransform() : new Transform());
            all.Add(this);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return all.Where(g => !g.isAsset && !g.destroyed).ToList(); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        Component Attach(Component c) {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            if (type == typeof(RectTransform)) {
                var rt = new RectTransform();
                rt.go = this;
                transform.CopyTo(rt);
                components[0] = rt;
                return rt;
            }
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (!isAsset && activeInHierarchy) c.Activate();
            return c;
        }

        internal void RemoveComponent(Component c) {
            if (c is Transform || !components.Contains(c)) return;
            if (activeInHierarchy) c.Deactivate();
            c.Destroyed();
            components.Remove(c);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        IEnumerable<GameObject> Tree(bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList()) {
                foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
            }
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SetActive(bool value) {
            if (value == _activeSelf) return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            HierarchyChanged(wasActive);
        }

        // Tells the components below this object when they became active or inactive.
        internal void HierarchyChanged(bool wasActive) {
            bool nowActive = activeInHierarchy;
            if (isAsset || wasActive == nowActive) return;
            foreach (var g in ActiveBelow().ToList()) {
                foreach (var c in g.components.ToList()) {
                    if (nowActive) c.Activate(); else c.Deactivate();
                }
            }
        }

        // This object and those below it whose own flags are all on.
        IEnumerable<GameObject> ActiveBelow() {
            yield return this;
            foreach (var child in transform.children.Where(c => c.gameObject._activeSelf).ToList()) {
                foreach (var g in child.gameObject.ActiveBelow()) yield return g;
            }
        }

        /// <summary>
        /// Matches the name only; Unity also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) {
            return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) {
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) {
                received |= Messages.Send(c, methodName, value, value != null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void DestroyNow() {
            if (destroyed) return;
            var parent = transform.parent;
            foreach (var g in Tree(false).ToList()) foreach (var c in g.components.ToList()) c.Deactivate();
            foreach (var g in Tree(true).Reverse().ToList()) {
                foreach (var c in g.components.ToList()) c.Destroyed();
                g.destroyed = true;
                all.Remove(g);
            }
            if (parent != null) parent.children.Remove(transform);
        }

        // Instantiate: copies the hierarchy, every component with its fields, references into the
        // original pointing into the copy; then the copy wakes as a newly loaded object.
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
            map = map ?? new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList()) {
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            if (!copy.isAsset && copy.activeInHierarchy) {
                foreach (var g in copy.Tree(false).ToList()) foreach (var c in g.components.ToList()) c.Activate();
            }
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map) {
            var to = new GameObject(from.name, from.transform is RectTransform, Host.buildingAssets);
            to._activeSelf = from._activeSelf;
            map[from] = to;
            map[from.transform] = to.transform;
            if (parent != null) {
                to.transform.parentTransform = parent;
                parent.children.Add(to.transform);
            }
            foreach (var c in from.components.Skip(1)) map[c] = to.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in from.transform.children) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // A list, a non-object array or a class instance is shared by reference with the
            // original here, while Unity's copy never shares one.
            return value;
        }
    }
}
