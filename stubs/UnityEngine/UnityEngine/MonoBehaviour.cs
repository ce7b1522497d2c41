// Stand-in for Unity's player: UnityEngine.MonoBehaviour, the base of the game's scripts.
// PlayerLoop calls their messages; coroutines and Invoke run in Scheduler.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unity's StopCoroutine, StopAllCoroutines and IsInvoking are not declared on this class.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal bool m_live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo[] methods = Messages.Find(GetType(), methodName);
            foreach (System.Reflection.MethodInfo m in methods)
            {
                int n = m.GetParameters().Length;
                if (n == 0 || (n == 1 && value != null) || (n == 1 && methods.Length == 1))
                {
                    object result;
                    try { result = m.Invoke(this, n == 0 ? null : new object[] { value }); }
                    catch (System.Reflection.TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                        return null;
                    }
                    if (result is IEnumerator routine)
                    {
                        if (m_gameObject == null || !m_gameObject.activeInHierarchy) return null;
                        return Scheduler.Start(this, routine);
                    }
                    return null;
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => Scheduler.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);
    }
}
