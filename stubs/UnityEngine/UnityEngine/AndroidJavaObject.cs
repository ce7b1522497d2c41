// Stand-in for Unity's player: UnityEngine.AndroidJavaObject, the bridge to Java objects.
// There is no device and no Java side: every call is logged. A call returns the default value
// of its type, except that a Java object asked for is a new blank bridge object (so a chain such
// as GetStatic<AndroidJavaObject>("currentActivity").Call(...) logs each step instead of failing)
// and an array asked for is empty.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            Log("new", className, args);
        }

        internal static void Log(string what, string name, object[] args)
        {
            string list = args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
            Debug.Log("AndroidJava " + what + " " + name + "(" + list + ") [no device]");
        }

        internal static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(name);
            if (typeof(T).IsArray) return (T)(object)Array.CreateInstance(typeof(T).GetElementType(), 0);
            return default(T);
        }

        public void Call(string methodName, params object[] args) => Log("call", m_className + "." + methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Log("call", m_className + "." + methodName, args);
            return Answer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args) => Log("static call", m_className + "." + methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log("static call", m_className + "." + methodName, args);
            return Answer<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            Log("get", m_className + "." + fieldName, null);
            return Answer<T>(fieldName);
        }

        public void Set<T>(string fieldName, T value) => Log("set", m_className + "." + fieldName, new object[] { value });

        public T GetStatic<T>(string fieldName)
        {
            Log("static get", m_className + "." + fieldName, null);
            return Answer<T>(fieldName);
        }

        public void SetStatic<T>(string fieldName, T value) => Log("static set", m_className + "." + fieldName, new object[] { value });

        public void Dispose() { }
    }
}
