// Stand-in for the Unity engine (UnityEngine): GameObject, a named holder of components with
// active state, tag and layer, plus the scene-wide Find helpers and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;            // a prefab from Resources: never in the scene
        internal bool dontDestroyOnLoad;
        Transform transformValue;

        /// <summary>
        /// Any string is accepted as a tag here; Unity logs an error when a tag not defined in its
        /// tag manager is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false)
        {
            EngineHost.AddToScene(this);
        }

        // Builds a GameObject outside the scene (for clones being built and for prefabs).
        internal GameObject(string name, bool unused)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return !isAsset && !destroyed && ActiveChain; } }

        // activeSelf of this object and all its parents (what activeInHierarchy means for a prefab too).
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transformValue; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            EngineHost.RefreshTree(this);
        }

        /// <summary>
        /// A tag that was never defined simply gives false here, unlike Unity, which logs an error
        /// for it.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        // ---- components ----
        public Component AddComponent(Type componentType)
        {
            if (destroyed) return null;
            if (componentType == typeof(Transform)) return transformValue;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.UpdateLive(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type) { return Collect(type, false, true, false).ToArray(); }
        public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), false, true, false)); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> all = Collect(type, true, includeInactive, false);
            return all.Count > 0 ? all[0] : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive, false).ToArray(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), true, includeInactive, false)); }

        public Component GetComponentInParent(Type type)
        {
            List<Component> all = Collect(type, false, false, true);
            return all.Count > 0 ? all[0] : null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return Collect(type, false, includeInactive, true).ToArray(); }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), false, includeInactive, true)); }

        List<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
        {
            var found = new List<Component>();
            if (!children && !parents)
            {
                foreach (Component c in components) if (type.IsInstanceOfType(c)) found.Add(c);
                return found;
            }
            IEnumerable<Transform> chain = children ? EngineHost.Subtree(this) : Ancestors();
            foreach (Transform t in chain)
            {
                if (!includeInactive && !t.gameObject.ActiveChain) continue;
                foreach (Component c in t.gameObject.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        IEnumerable<Transform> Ancestors()
        {
            for (Transform t = transformValue; t != null; t = t.parent) yield return t;
        }

        static T[] Cast<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = EngineHost.FindMessageMethod(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                object result = EngineHost.Call(mb, m, args);
                if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
            return received;
        }

        // ---- scene lookups ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string rootName = cut < 0 ? path : path.Substring(0, cut);
                foreach (GameObject go in EngineHost.SceneSnapshot())
                {
                    if (go.destroyed || go.transform.parent != null || go.name != rootName) continue;
                    Transform t = cut < 0 ? go.transform : go.transform.Find(path.Substring(cut + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.SceneSnapshot())
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
