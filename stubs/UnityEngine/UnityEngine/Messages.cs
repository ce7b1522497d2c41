// Stand-in for Unity's player: finds and calls script messages (Awake, Update, SendMessage...)
// by name through reflection, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        // Every method of that name on the type and its script bases, most derived first.
        internal static MethodInfo[] Find(Type type, string name)
        {
            var key = (type, name);
            if (s_cache.TryGetValue(key, out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
            found = list.ToArray();
            s_cache[key] = found;
            return found;
        }

        static MethodInfo Pick(MethodInfo[] methods, bool withArg)
        {
            foreach (MethodInfo m in methods)
                if ((m.GetParameters().Length == 1) == withArg) return m;
            return methods.Length > 0 ? methods[0] : null;
        }

        internal static bool Has(Component c, string name) => Find(c.GetType(), name).Length > 0;

        // Calls a lifecycle message with no argument; a Start that is a coroutine is started as one.
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = Pick(Find(mb.GetType(), name), false);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                object result = m.Invoke(mb, null);
                // Unity states that Awake and OnEnable cannot act as coroutines, and only Start
                // can. Here an IEnumerator returned by Awake or OnEnable is still started as a
                // coroutine, just as Start's would be.
                if (result is IEnumerator routine && (name == "Start" || name == "Awake" || name == "OnEnable")) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // SendMessage to one component: true when it had a receiver.
        internal static bool Send(Component c, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(Find(c.GetType(), name), hasValue);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            try { return Boo.Lang.Runtime.RuntimeServices.Coerce(value, type); }
            catch (Exception) { return value; }
        }

        // Invoke/InvokeRepeating: a parameterless method by name.
        internal static void CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo m = Pick(Find(mb.GetType(), name), false);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
