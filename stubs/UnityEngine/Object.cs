// Stand-in of Unity's UnityEngine.Object: destroyed objects compare equal to null, Instantiate deep-copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool anull = a is null || a.destroyed, bnull = b is null || b.destroyed;
            if (anull || bnull) return anull && bnull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (obj != null) PlayerLoop.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in PlayerLoop.AllComponents())
                if (c is T t && c.gameObject.activeInHierarchy) return t;
            return null;
        }

        /// <summary>A copy of the hierarchy with new component instances; only serialized fields are copied and
        /// references inside the copy point at the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            PlayerLoop.suspend++;
            GameObject copy;
            try
            {
                copy = CloneObjects(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { PlayerLoop.suspend--; }
            copy.name = source.name + "(Clone)";
            copy.Refresh();
            return (T)map[original];
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            CopyTransform(source.transform, go.transform);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToArray())
                CloneObjects(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.anchoredPosition = rf.anchoredPosition;
                rt.sizeDelta = rf.sizeDelta;
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return type == typeof(string) ? "" : null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is UnityEventBase ev) return ev.CopyFor(map);
            if (value is Array array)
            {
                var result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), type.GetElementType(), map), i);
                return result;
            }
            if (value is IList list && type.IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(type);
                foreach (var item in list) result.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return result;
            }
            // Instances of plain serializable classes fall through to here and are shared by
            // reference between original and copy, whereas Unity gives the clone its own deep
            // copy.
            return value;
        }
    }
}
