// Stand-in of Unity's GameObject: components, activation and the lifecycle calls it causes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }

        /// <summary>With rect true the object gets a RectTransform, as UI objects have.</summary>
        public GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Refresh();
        }

        /// <summary>Brings each component's running state in line with the hierarchy: Awake and OnEnable, or OnDisable.</summary>
        internal void Refresh()
        {
            if (PlayerLoop.suspend > 0 || destroyed) return;
            foreach (var c in components.ToArray())
                if (c is Behaviour b) b.UpdateRunning();
            foreach (var child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            foreach (var f in SerializedFields(type))
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
            components.Add(c);
            if (c is Behaviour b) b.UpdateRunning();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, as an animation event does.</summary>
        public void SendMessage(string methodName)
        {
            // A message with no receiver passes silently here, whereas Unity's SendMessage logs an
            // error by default.
            foreach (var m in GetComponents<MonoBehaviour>()) m.Call(methodName);
        }

        /// <summary>"Name" finds an active object anywhere; "/Name" a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.StartsWith("/"))
                return PlayerLoop.roots.FirstOrDefault(g => g.name == name.Substring(1) && g.activeInHierarchy);
            // A name with a slash inside matches only an object of that literal name here, where
            // Unity walks it as a path of parent and child names.
            return PlayerLoop.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
