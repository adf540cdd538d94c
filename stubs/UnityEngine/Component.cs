// Stand-in of Unity's Component, Behaviour, MonoBehaviour (lifecycle by reflection, Invoke, coroutines) and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        /// <summary>What the host's text view of the screen shows of this component; null for nothing.</summary>
        internal virtual string Describe() { return null; }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool running, awoken, started;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; UpdateRunning(); }
        }

        internal void UpdateRunning()
        {
            if (PlayerLoop.suspend > 0 || destroyed) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool run = active && enabledValue;
            if (run == running) return;
            running = run;
            if (!run && !active) StopAllCoroutines();
            Call(run ? "OnEnable" : "OnDisable");
        }

        internal virtual void Call(string method) { }
        public virtual void StopAllCoroutines() { }
    }

    public class MonoBehaviour : Behaviour
    {
        readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal override void Call(string method)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }

        internal void CallPause(bool pause)
        {
            var m = GetType().GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, new object[] { pause });
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.Key == methodName);
        }

        internal void RunInvokes()
        {
            foreach (var due in invokes.FindAll(i => i.Value <= Time.time))
            {
                if (destroyed) return;
                if (invokes.Remove(due)) Call(due.Key);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public override void StopAllCoroutines() { coroutines.Clear(); }

        internal void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.resumeAt <= Time.time) co.Step();
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool done;

        internal void Step()
        {
            if (!routine.MoveNext()) { done = true; return; }
            var wait = routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, including a Coroutine or a nested
            // IEnumerator, resumes on the next frame here, while Unity waits for a yielded
            // coroutine to finish.
            resumeAt = wait != null ? Time.time + wait.seconds : Time.time + 0.0001f;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's frames are the only clock, so real time and game time are the same here.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        /// <summary>
        /// The worldPositionStays flag is ignored, so local position, scale and angles never change
        /// on reparenting, while Unity with true recomputes them to keep the world pose.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent != null) parent.children.Remove(this);
            else PlayerLoop.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else PlayerLoop.roots.Add(gameObject);
            gameObject.Refresh();
        }

        public void SetAsLastSibling()
        {
            var list = parent != null ? parent.children : null;
            // A root object stays where it is here, whereas Unity moves it to the end of the
            // scene's root order.
            if (list == null) return;
            list.Remove(this);
            list.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
