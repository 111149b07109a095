// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of game scripts, with
// coroutines (StartCoroutine / StopCoroutine).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;     // Awake was called
        internal bool live;       // OnEnable was called and OnDisable not since
        internal bool started;    // Start was called

        internal override void ResetAfterClone(GameObject owner)
        {
            base.ResetAfterClone(owner);
            awoken = live = started = false;
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, null);
            EngineHost.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMessageMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineHost.coroutines.ToArray())
                if (co.owner == this && co.root == routine) co.Stop();
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineHost.coroutines.ToArray())
                if (co.owner == this && co.methodName == methodName) co.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines.ToArray())
                if (co.owner == this) co.Stop();
        }


        public static void print(object message) { Debug.Log(message); }
    }
}
