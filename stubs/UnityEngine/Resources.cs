// Stand-in for the Unity engine (UnityEngine): Resources.Load, giving a blank asset of the asked
// type named after the path (or the asset registered with EngineHost.RegisterResource).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (EngineHost.resources.TryGetValue(path, out Object registered) && systemTypeInstance.IsInstanceOfType(registered) && !Object.IsNull(registered))
                return registered;
            if (EngineHost.resources.TryGetValue(key, out Object made) && !Object.IsNull(made)) return made;
            // A path with nothing registered gets a new blank asset here, cached by path and type
            // name, whereas Unity's Resources.Load returns null when no asset is found.
            made = MakeBlank(path, systemTypeInstance);
            EngineHost.resources[key] = made;
            return made;
        }

        static Object MakeBlank(string path, Type type)
        {
            string name = Path.GetFileName(path);
            Object o;
            if (type == typeof(Object) || type == typeof(GameObject))
                o = new GameObject(name, false) { isAsset = true };
            else if (type == typeof(AudioClip))
                o = new AudioClip { lengthValue = EngineHost.AudioClipLength };
            else if (type == typeof(Texture2D) || type == typeof(Texture))
                o = new Texture2D(2, 2);
            else if (type == typeof(Material))
                o = new Material(Shader.Find("Standard"));
            else if (type == typeof(Shader))
                return Shader.Find(path);
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, false) { isAsset = true };
                return go.AddComponent(type);
            }
            else
                o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
