// Stand-in for the Unity engine (UnityEngine): Animation (legacy clips by name) and Animator
// (state machine parameters) as plain state; clip clocks advance with game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 30f;
        public WrapMode wrapMode;
        public bool legacy = true;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default };
            if (this.clip == null) this.clip = clip;
        }
        public void RemoveClip(string clipName) { states.Remove(clipName); }
        public void RemoveClip(AnimationClip clip)
        {
            foreach (var kv in new List<KeyValuePair<string, AnimationState>>(states)) if (kv.Value.clip == clip) states.Remove(kv.Key);
        }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public int GetClipCount() { return states.Count; }

        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            foreach (AnimationState other in states.Values) if (other != s) { other.enabled = false; other.weight = 0f; }
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
        public void Sample() { }

        // The state of a clip name; the default clip gets a state on first use.
        AnimationState State(string name)
        {
            if (!states.ContainsKey(name) && clip != null && clip.name == name) AddClip(clip, name);
            return this[name];
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

        internal override void EngineTick(float deltaTime)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += deltaTime * s.speed;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.length <= 0f || s.time < s.length) continue;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong) continue;
                if (mode == WrapMode.ClampForever) { s.time = s.length; continue; }
                s.enabled = false;
                s.time = 0f;
            }
        }

        internal override void ResetAfterClone(GameObject owner)
        {
            base.ResetAfterClone(owner);
            var copy = new Dictionary<string, AnimationState>();
            foreach (var kv in states)
                copy[kv.Key] = new AnimationState { clip = kv.Value.clip, name = kv.Value.name, speed = kv.Value.speed, wrapMode = kv.Value.wrapMode };
            states = copy;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float normalized, lengthValue, speedValue;

        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
        public int fullPathHash { get { return hash; } }
        public int shortNameHash { get { return hash; } }
        public int nameHash { get { return hash; } }
        public float normalizedTime { get { return normalized; } }
        public float length { get { return lengthValue; } }
        public float speed { get { return speedValue; } }
        public bool loop { get { return false; } }
    }

    public class Animator : Behaviour
    {
        Dictionary<int, float> floats = new Dictionary<int, float>();
        Dictionary<int, int> ints = new Dictionary<int, int>();
        Dictionary<int, bool> bools = new Dictionary<int, bool>();
        HashSet<int> triggers = new HashSet<int>();
        int stateHash;
        float stateTime;

        public float speed = 1f;
        public bool applyRootMotion;

        /// <summary>Length in seconds given to every state (there are no clips).</summary>
        public float stateLength = 1f;

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            stateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime * stateLength;
        }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }

        public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return ints.TryGetValue(id, out int v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
        public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { triggers.Add(id); }
        public void ResetTrigger(string name) { triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { triggers.Remove(id); }
        /// <summary>Whether a trigger is set and not yet reset (there is no state machine to consume it).</summary>
        public bool IsTriggerSet(string name) { return triggers.Contains(StringToHash(name)); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { hash = stateHash, normalized = stateLength > 0f ? stateTime / stateLength : 0f, lengthValue = stateLength, speedValue = speed };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }

        internal override void EngineTick(float deltaTime)
        {
            if (enabled) stateTime += deltaTime * speed;
        }

        internal override void ResetAfterClone(GameObject owner)
        {
            base.ResetAfterClone(owner);
            floats = new Dictionary<int, float>(floats);
            ints = new Dictionary<int, int>(ints);
            bools = new Dictionary<int, bool>(bools);
            triggers = new HashSet<int>(triggers);
        }
    }
}
