// Stand-in of Unity's UI package and events (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems),
// with the engine's Canvas, Animator, AudioSource and TrailRenderer. Each widget tells the host's text view its state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
    }

    /// <summary>Play records the state; the host's text view shows it.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "";
        /// <summary>
        /// Unity's Animator moves into the named state and plays it; this stub only stores the
        /// name, and speed does nothing.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        internal override string Describe() { return "anim " + state; }
    }

    /// <summary>Logs each clip it plays, with its volume and pitch.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        /// <summary>
        /// Unity's Play starts the clip and repeats it while loop is set; here it only logs one
        /// line, as PlayOneShot does.
        /// </summary>
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log(string.Format("AudioSource plays {0}{1} volume {2} pitch {3}", oneShot == null ? "nothing" : oneShot.name, loop && oneShot == clip ? " (loop)" : "", volume, pitch));
        }
    }

    public class TrailRenderer : Component
    {
        public float time = 5f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Runtime listeners, and persistent ones (a method of a component, as an inspector binds them) that
    /// Instantiate points at the copy.</summary>
    public abstract class UnityEventBase
    {
        List<Tuple<Object, MethodInfo, object[]>> persistent = new List<Tuple<Object, MethodInfo, object[]>>();

        /// <summary>For the host: binds call (a method of a component) with fixed arguments, as the inspector does.</summary>
        public void AddPersistentListener(Delegate call, params object[] args)
        {
            persistent.Add(Tuple.Create((Object)call.Target, call.Method, args));
        }

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => Tuple.Create(map.ContainsKey(p.Item1) ? map[p.Item1] : p.Item1, p.Item2, p.Item3)).ToList();
            return copy;
        }

        protected void InvokePersistent(object dynamicArg)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.Item1 == null) continue;
                bool dynamic = p.Item3.Length == 0 && p.Item2.GetParameters().Length == 1;
                p.Item2.Invoke(p.Item1, dynamic ? new[] { dynamicArg } : p.Item3);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var c in calls.ToArray()) c();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(arg);
            foreach (var c in calls.ToArray()) c(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Input reaches the UI through the host's typed commands, so this does nothing.</summary>
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public bool alignByGeometry;
        internal override string Describe()
        {
            string shown = text.Replace("\n", "\\n");
            if (shown.Length > 80) shown = shown.Substring(0, 80) + "...";
            return enabled ? "\"" + shown + "\"" + (color == Color.white ? "" : " " + color) : null;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        internal override string Describe()
        {
            return enabled ? color + (sprite == null ? "" : " " + sprite.name) : null;
        }
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override string Describe() { return "[button]"; }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
    }

    /// <summary>Turning a toggle on turns the others of its group off, then tells its own listeners.</summary>
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                // allowSwitchOff is ignored: Unity refuses to turn off the last toggle that is on
                // in a group whose allowSwitchOff is false, but this setter always turns it off.
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null)
                    foreach (var other in PlayerLoop.AllComponents().OfType<Toggle>().Where(t => t != this && t.group == group && t.isOn).ToArray())
                        other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        internal override string Describe() { return isOn ? "[on]" : "[off]"; }
    }

    public class InputField : Selectable
    {
        public string text = "";
        internal override string Describe() { return "input \"" + text + "\""; }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field: Unity's Slider clamps value to its min and max and raises onValueChanged,
        /// and neither happens here.
        /// </summary>
        public float value;
        internal override string Describe() { return "slider " + value.ToString("0.00"); }
    }
}
