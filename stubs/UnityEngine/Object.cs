// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with
// Unity's "destroyed equals null" rule, Instantiate, Destroy, FindObjectOfType and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        int instanceId = nextId++;
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() { return objectName; }
        internal virtual void SetObjectName(string value) { objectName = value ?? ""; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
        public override int GetHashCode() { return instanceId; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object this stub marks the root of its hierarchy, while Unity applies
            // DontDestroyOnLoad only to root objects and only warns for others.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineHost.SceneSnapshot())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                // When the type is Object itself, this gives only GameObjects and no components,
                // whereas Unity's search by Object returns components as well.
                if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return CloneAndPlace(original, null, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        static Object CloneAndPlace(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            Transform t = clone.transform;
            // Remap references between objects of the cloned tree; lists and arrays get their own copy.
            foreach (Object made in new List<Object>(map.Values))
                if (made is Component c && !(c is Transform)) RemapFields(c, map);
            if (position.HasValue)
            {
                if (parent != null) t.SetParent(parent, true);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null)
            {
                if (worldStays) { t.localPosition = srcGo.transform.position; t.localRotation = srcGo.transform.rotation; t.SetParent(parent, true); }
                else t.SetParent(parent, false);
            }
            else if (srcGo.transform.parent != null)
            {
                t.localPosition = srcGo.transform.position;
                t.localRotation = srcGo.transform.rotation;
            }
            foreach (Transform each in EngineHost.Subtree(clone)) EngineHost.AddToScene(each.gameObject);
            EngineHost.RefreshTree(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.activeSelfValue = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPositionValue = st.localPositionValue;
            t.localRotationValue = st.localRotationValue;
            t.localScaleValue = st.localScaleValue;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.ResetAfterClone(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentValue = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        static readonly Type stopType = typeof(Component);

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != stopType && type.Assembly != stopType.Assembly; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(c);
                    if (v is Object o)
                    {
                        if (map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    }
                    else if (v is Array arr)
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        // Copy used by Instantiate for objects that are not part of a GameObject (materials, textures ...).
        internal virtual Object CloneObject() { return ShallowCopy(); }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextId++;
            copy.destroyed = false;
            return copy;
        }
    }
}
