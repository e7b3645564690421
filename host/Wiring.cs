using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Auto-wiring, the stand-in for serialized references. Before Awake, each null public field of
    /// a GameObject or component type on the new objects' scripts gets: a descendant named after the
    /// field; else, for a game script, the object of that type in the scene; else a new blank child
    /// named after the field carrying that component. Arrays with a preset length are filled the
    /// same way (names field0, field1, ...). Game scripts listed by NoBlank (managers, panels the
    /// code loads from a prefab) are never made blank, and fields listed by Leave keep their value.
    /// Hooks then set what a scene's inspector would (NGUI click targets and the like).
    /// </summary>
    public static class Wiring
    {
        static readonly HashSet<Type> noBlank = new HashSet<Type>();
        static readonly HashSet<string> leave = new HashSet<string>();
        static readonly List<KeyValuePair<Type, Action<Component>>> hooks = new List<KeyValuePair<Type, Action<Component>>>();

        public static void NoBlank(params Type[] types) { noBlank.UnionWith(types); }

        public static void Leave(Type type, params string[] fields)
        {
            foreach (string f in fields) leave.Add(type.Name + "." + f);
        }

        public static void Hook<T>(Action<T> hook) where T : Component
        {
            hooks.Add(new KeyValuePair<Type, Action<Component>>(typeof(T), c => hook((T)c)));
        }

        public static void Wire(List<GameObject> roots)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject root in roots) scripts.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true));
            // Blank children made here may carry scripts of their own: they join the end of the list.
            for (int i = 0; i < scripts.Count; i++) WireFields(scripts[i], scripts);
            foreach (MonoBehaviour s in scripts)
                foreach (KeyValuePair<Type, Action<Component>> h in hooks)
                    if (h.Key.IsInstanceOfType(s)) h.Value(s);
        }

        static bool IsNull(object o) { return o == null || (o is UnityEngine.Object u && u == null); }

        static bool Wirable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static void WireFields(MonoBehaviour script, List<MonoBehaviour> scripts)
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (leave.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                if (f.FieldType.IsArray && Wirable(f.FieldType.GetElementType()))
                {
                    Array a = (Array)f.GetValue(script);
                    if (a == null) continue;
                    for (int i = 0; i < a.Length; i++)
                        if (IsNull(a.GetValue(i))) a.SetValue(Find(script, f.Name + i, f.FieldType.GetElementType(), scripts), i);
                }
                else if (Wirable(f.FieldType) && IsNull(f.GetValue(script)))
                {
                    f.SetValue(script, Find(script, f.Name, f.FieldType, scripts));
                }
            }
        }

        static object Find(MonoBehaviour script, string name, Type type, List<MonoBehaviour> scripts)
        {
            GameObject go = Descendant(script.transform, name);
            if (go == null && type != typeof(GameObject) && type.Assembly != typeof(GameObject).Assembly)
            {
                foreach (GameObject g in Engine.Objects)
                {
                    Component c = g.GetComponent(type);
                    if (c != null) return c;
                }
                if (noBlank.Contains(type)) return null;
            }
            if (go == null)
            {
                go = new GameObject(name);
                go.transform.parent = script.transform;
                go.transform.localPosition = Vector3.zero;
            }
            if (type == typeof(GameObject)) return go;
            Component have = go.GetComponent(type);
            if (have != null) return have;
            Component added = go.AddComponent(type);
            if (added is MonoBehaviour m) scripts.Add(m);
            return added;
        }

        static GameObject Descendant(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == name) return c.gameObject;
                GameObject d = Descendant(c, name);
                if (d != null) return d;
            }
            return null;
        }
    }
}
