// Stand-in for Unity's player: the copy that Object.Instantiate makes. A GameObject is copied
// with its children and components; a script's fields are copied as Unity serializes them
// (public or [SerializeField], of serializable types), and references into the copied
// hierarchy are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.m_transform.m_localPosition = position.Value;
            if (rotation.HasValue) root.m_transform.m_localRotation = rotation.Value;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), typeof(Component), map, 0);
            Registry.RefreshTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            go.m_placeholder = src.m_placeholder;
            Transform t = go.m_transform, st = src.m_transform;
            t.m_placeholder = st.m_placeholder;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            map[src] = go;
            map[st] = t;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                copy.m_placeholder = c.m_placeholder;
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
                if (!child.m_destroyed) CopyTree(child.m_gameObject, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                bool ours = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
                    if (!ours && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!ours && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any struct passes here, so a struct field is always copied; Unity serializes only
            // its own structs and those marked [Serializable], so it does not copy other struct
            // fields.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // A jagged array or a list of lists passes this check and is copied here; Unity does
            // not serialize nested containers, so it does not copy such a field.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsSerializable && IsGameType(t);
        }

        static bool IsGameType(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return t.Assembly != typeof(Object).Assembly && asm != "System.Private.CoreLib" && !asm.StartsWith("System.") && asm != "mscorlib" && asm != "netstandard";
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array arr && arr.Rank == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth < 8 && t.IsSerializable && IsGameType(t))
            {
                // A class instance met twice is copied once and shared, and the copy keeps the
                // runtime type; Unity copies such an instance by value at each field, as the
                // field's declared type.
                if (map.TryGetValue(v, out object seen)) return seen;
                object copy;
                try { copy = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
                map[v] = copy;
                CopyFields(v, copy, t, typeof(object), map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
