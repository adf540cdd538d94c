// Stand-in of Unity's player loop, and the host's side of the engine: frames, keys, pause, prefabs, the scene's text view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity's own PlayerLoop, in UnityEngine.LowLevel, only reads and replaces the engine's update
    /// systems. This class instead runs whole frames itself, holds every scene root and the destroy
    /// queue, and adds host calls (key presses, pause, prefabs, a text view) that have no Unity
    /// counterpart.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int suspend;

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (var root in roots.ToArray()) Collect(root.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (var child in t.children) Collect(child, list);
        }

        internal static IEnumerable<Component> AllComponents()
        {
            return AllObjects().SelectMany(g => g.components.ToArray());
        }

        static MonoBehaviour[] Running()
        {
            return AllComponents().OfType<MonoBehaviour>().Where(b => b.running).ToArray();
        }

        /// <summary>One frame of the given length: Start for new behaviours, Update, coroutines, Invoke, then destroys.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.pressed.UnionWith(Input.pending);
            Input.pending.Clear();
            MonoBehaviour[] fresh;
            while ((fresh = Running().Where(b => !b.started).ToArray()).Length > 0)
                foreach (var b in fresh)
                    if (b.running && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Running())
                if (b.running && b.started) b.Call("Update");
            foreach (var b in AllComponents().OfType<MonoBehaviour>().ToArray())
            {
                if (!b.destroyed) b.RunCoroutines();
                if (!b.destroyed) b.RunInvokes();
            }
            Input.pressed.Clear();
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        /// <summary>The key is down and up in the next frame.</summary>
        public static void Press(KeyCode key) { Input.pending.Add(key); }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool pause)
        {
            foreach (var b in Running()) b.CallPause(pause);
        }

        public static void RegisterPrefab(string path, GameObject prefab) { Resources.prefabs[path] = prefab; }

        /// <summary>Destroys every object and starts the clock again, for a new scene.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            destroyQueue.Clear();
            Resources.prefabs.Clear();
            Input.pending.Clear();
            Time.time = 0;
            Application.isQuitting = false;
        }

        static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                if (go.destroyed) return;
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                return;
            }
            var component = (Component)obj;
            if (component.destroyed) return;
            var b = component as Behaviour;
            if (b != null && b.running)
            {
                b.running = false;
                b.Call("OnDisable");
            }
            if (b != null && b.awoken) b.Call("OnDestroy");
            component.destroyed = true;
            if (!(component is Transform)) component.gameObject.components.Remove(component);
        }

        static IEnumerable<KeyValuePair<string, GameObject>> ActivePaths()
        {
            var list = new List<KeyValuePair<string, GameObject>>();
            foreach (var root in roots.ToArray()) ActivePaths(root, root.name, list);
            return list;
        }

        static void ActivePaths(GameObject go, string path, List<KeyValuePair<string, GameObject>> list)
        {
            if (!go.activeInHierarchy) return;
            list.Add(new KeyValuePair<string, GameObject>(path, go));
            var seen = new Dictionary<string, int>();
            foreach (var child in go.transform.children.ToArray())
            {
                int n;
                seen.TryGetValue(child.gameObject.name, out n);
                seen[child.gameObject.name] = n + 1;
                ActivePaths(child.gameObject, path + "/" + child.gameObject.name + (n > 0 ? "[" + n + "]" : ""), list);
            }
        }

        /// <summary>The first active object whose path is path or ends with "/" + path; a later same-named sibling is Name[n].</summary>
        public static GameObject FindPath(string path)
        {
            return ActivePaths().Where(p => p.Key == path || p.Key.EndsWith("/" + path)).Select(p => p.Value).FirstOrDefault();
        }

        /// <summary>The screen as text: each active object's path with what its widgets show.</summary>
        public static string Describe()
        {
            var sb = new StringBuilder();
            foreach (var p in ActivePaths())
            {
                var shown = p.Value.components.Select(c => c.Describe()).Where(s => s != null);
                sb.AppendLine(string.Join(" ", new[] { p.Key }.Concat(shown)));
            }
            return sb.ToString();
        }
    }
}
