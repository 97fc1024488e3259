// Engine stand-in: Instantiate's copy of an object, its serialized fields and, for a game object, its hierarchy.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Type[] handled = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(Transform), typeof(GameObject), typeof(MonoBehaviour) };

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && !handled.Contains(t) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (engine || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                        yield return f;
                }
            }
        }

        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A null original ends here in a NullReferenceException from GetType, while
                // Unity's Instantiate throws an ArgumentException saying the object to instantiate
                // is null.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(source, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
                if (from is Behaviour b)
                    ((Behaviour)to).enabled = b.enabled;
                if (from is Transform t)
                {
                    Transform c = (Transform)to;
                    c.localPosition = t.localPosition;
                    c.localRotation = t.localRotation;
                    c.localScale = t.localScale;
                }
            }
            root.name = source.name + "(Clone)";
            place?.Invoke(root.transform);
            if (root.live && root.activeInHierarchy)
                foreach (GameObject g in root.Tree(false))
                    g.Wake();
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            if (source.transform is RectTransform)
                copy.AddComponent<RectTransform>();
            copy.SetActiveQuiet(source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component to = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    to.gameObject = copy;
                    copy.components.Add(to);
                }
                map[c] = to;
                pairs.Add((c, to));
            }
            if (parent != null)
            {
                parent.children.Add(copy.transform);
                copy.transform.parentQuiet = parent;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Copy(a.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    if (!(item is Delegate))
                        copy.Add(Copy(item, map));
                return copy;
            }
            if (type.Attributes.HasFlag(TypeAttributes.Serializable) || type.Assembly == typeof(Object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
