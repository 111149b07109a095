// Stand-in for the Unity engine (UnityEngine): Component (a part of a GameObject) and Behaviour
// (a component that can be enabled or disabled).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue?.transform; } }

        internal override string GetObjectName() { return gameObjectValue != null ? gameObjectValue.name : base.GetObjectName(); }
        internal override void SetObjectName(string value) { if (gameObjectValue != null) gameObjectValue.name = value; else base.SetObjectName(value); }

        /// <summary>
        /// Any string is compared as it stands, so a tag never defined gives false here; Unity logs
        /// an error when the tag is not defined in its tag manager.
        /// </summary>
        public bool CompareTag(string tag) { return gameObjectValue.tag == tag; }

        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
        public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
        public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
        public Component GetComponentInChildren(Type t) { return gameObjectValue.GetComponentInChildren(t); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return gameObjectValue.GetComponentInChildren(t, includeInactive); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return gameObjectValue.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return gameObjectValue.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
        public Component GetComponentInParent(Type t) { return gameObjectValue.GetComponentInParent(t); }
        public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
        public Component[] GetComponentsInParent(Type t, bool includeInactive = false) { return gameObjectValue.GetComponentsInParent(t, includeInactive); }
        public T[] GetComponentsInParent<T>() { return gameObjectValue.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return gameObjectValue.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }

        // Called on the copy made by Instantiate, to attach it to the cloned GameObject and clear
        // engine state that belongs to the original.
        internal virtual void ResetAfterClone(GameObject owner) { gameObjectValue = owner; }

        // Per-frame work of engine components (animation and audio clocks).
        internal virtual void EngineTick(float deltaTime) { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb) EngineHost.UpdateLive(mb);
            }
        }
    }
}
