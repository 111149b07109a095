// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of game scripts, with
// coroutines (StartCoroutine / StopAllCoroutines).
using System;
using System.Collections;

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
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines.ToArray())
                if (co.owner == this) co.Stop();
        }
    }
}
