// Stand-in for the Unity engine (UnityEngine): Input (keys pressed through EngineHost.PressKey)
// and the KeyCode list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        // Keys pressed since the last frame are held during this frame only.
        internal static void BeginFrame()
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(pressed);
            pressed.Clear();
        }

        internal static void ResetKeys() { pressed.Clear(); held.Clear(); heldBefore.Clear(); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        public static bool GetKey(string name) { return GetKey(ToKeyCode(name)); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        // Unity's joystick key names: "joystick button 2".
        static KeyCode ToKeyCode(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int b)) return KeyCode.JoystickButton0 + b;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public enum KeyCode
    {
        Escape = 27, Alpha1 = 49, Alpha2, Alpha3, Mouse0 = 323, JoystickButton0 = 330,
    }
}
