// Stand-in for Unity's player: finds a component class by its name, for AddComponent("Name")
// and GetComponent("Name").
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeByName
    {
        static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_cache.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.Name == name || t.FullName == name)
                    {
                        found = t;
                        if (t.Assembly != typeof(Component).Assembly) break;
                    }
                }
                if (found != null && found.Assembly != typeof(Component).Assembly) break;
            }
            if (found != null) s_cache[name] = found;
            return found;
        }
    }
}
