// Stand-in for the Unity engine: objects, components, transforms and the calls the engine makes
// into scripts (Awake, OnEnable, Start). Written from what src/ calls; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

#pragma warning disable 660, 661
namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// When the copy comes out active, its Awake, OnEnable and Start never run in this stub,
        /// because parenting does not change its activity; Unity runs Awake and OnEnable before
        /// Instantiate returns.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            var copy = (original is Component c ? c.gameObject : (GameObject)(Object)original).Copy();
            copy.transform.SetParent(parent, false);
            return original is Component ? (T)(Object)copy.GetComponent(original.GetType()) : (T)(Object)copy;
        }

        /// <summary>
        /// Destruction here is immediate and calls no OnDisable or OnDestroy; Unity waits until the
        /// end of the frame and calls OnDisable and, for objects once active, OnDestroy.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject go) {
                go.SetActive(false);
                go.transform.SetParent(null);
                foreach (var o in go.GetComponentsInChildren<Component>(true)) {
                    o.destroyed = o.gameObject.destroyed = true;
                    Engine.objects.Remove(o.gameObject);
                }
            } else if (obj is Component c) {
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        public override string ToString() => name;
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject() : this("GameObject") { }

        // A RectTransform among the types becomes the object's transform.
        public GameObject(string name, params Type[] types) {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (activeInHierarchy != was) Activated(!was);
        }

        internal void Activated(bool on) {
            foreach (var c in components.ToArray()) {
                if (on && !activeInHierarchy) return;
                if (c is Behaviour b) b.Activated(on);
            }
            foreach (var child in transform.children.ToArray()) {
                if (child.gameObject._activeSelf) child.gameObject.Activated(on);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activated(true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        // The copy keeps the fields of each component (shallow) and is not yet active.
        internal GameObject Copy() {
            var copy = new GameObject(name) { _activeSelf = false };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => !(c is Transform))) {
                // Reference fields still point into the original in this stub; Unity points
                // references to parts of the instantiated hierarchy at the matching parts of the
                // copy.
                var clone = c.Clone();
                clone.gameObject = copy;
                if (clone is Behaviour b) b.awoken = false;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children) child.gameObject.Copy().transform.SetParent(copy.transform, false);
            copy._activeSelf = _activeSelf;
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component {
        private bool _enabled = true;
        internal bool awoken;

        public bool enabled {
            get => _enabled;
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (value && awoken && gameObject.activeInHierarchy) Call("OnEnable");
            }
        }

        // Awake once when the object is first active, then OnEnable each time it becomes active.
        internal virtual void Activated(bool on) {
            // Neither deactivation nor setting enabled to false calls OnDisable in this stub;
            // Unity calls it in both cases.
            if (!on) return;
            if (!awoken) {
                awoken = true;
                if (this is MonoBehaviour m) Engine.starting.Add(m);
                Call("Awake");
            }
            if (_enabled && gameObject.activeInHierarchy) Call("OnEnable");
        }

        // The most derived declaration is called, private or protected ones of base classes too.
        internal void Call(string method) {
            for (var t = GetType(); t != typeof(Behaviour); t = t.BaseType) {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try {
                    m.Invoke(this, null);
                } catch (TargetInvocationException e) {
                    // An exception from Awake, OnEnable or Start reaches the caller here; Unity
                    // logs it and goes on with the frame.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal override void Activated(bool on) {
            base.Activated(on);
            if (!on) StopAllCoroutines();
        }

        // Runs the routine at once up to its first yield, as the engine does.
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.running.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutine?.Stop();

        public void StopAllCoroutines() {
            foreach (var c in Engine.running.Where(c => c.owner == this).ToArray()) c.Stop();
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            // Parent rotation and scale are ignored, so the world position is the parent's plus
            // the local offset; Unity rotates and scales the offset by the parent.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent {
            get => _parent;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true) {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            // Only the position is kept here; Unity also adjusts local rotation and scale to keep
            // the world ones.
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy != was) gameObject.Activated(!was);
        }

        // Finds a child by name, or a descendant by a path such as "image/worker".
        public Transform Find(string path) {
            var t = this;
            foreach (var part in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }
}
