// Stand-in for Unity's player: runs coroutines and Invoke/InvokeRepeating for PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

        sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;
            internal float repeat;
            internal bool cancelled;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                Finish(co);
                return;
            }
            object current = co.routine.Current;
            co.waitUntil = 0f;
            co.waitFor = null;
            co.endOfFrame = false;
            co.resumeFrame = Time.frameCount + 1;
            // Any yielded value not matched below resumes on the next frame, so, unlike Unity, no
            // wait lasts until a fixed update.
            switch (current)
            {
                case WaitForSeconds w:
                    co.waitUntil = Time.time + w.m_seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.endOfFrame = true;
                    co.resumeFrame = Time.frameCount;
                    break;
                case Coroutine child:
                    co.waitFor = child;
                    break;
                case IEnumerator nested:
                    co.waitFor = Start(co.owner, nested);
                    break;
                case WWW www:
                    co.waitFor = www;
                    break;
                case AsyncOperation op:
                    co.waitFor = op;
                    break;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            s_coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.done || co.endOfFrame != endOfFrame || Time.frameCount < co.resumeFrame) return false;
            if (co.waitUntil > Time.time) return false;
            switch (co.waitFor)
            {
                case Coroutine child: return child.done;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
            }
            return true;
        }

        // Resumes every coroutine whose wait is over; endOfFrame picks WaitForEndOfFrame ones.
        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.owner == null || co.owner.m_destroyed) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        // Stops the coroutines of a behaviour (deactivated or destroyed); its Invokes end only when it is destroyed.
        internal static void StopAll(MonoBehaviour owner, bool andInvokes)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
            if (andInvokes) CancelInvoke(owner, null);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                    s_invokes.Remove(e);
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.cancelled || e.time > Time.time) continue;
                if (e.owner == null || e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
                if (e.repeat > 0f) e.time += e.repeat;
                else s_invokes.Remove(e);
                if (e.owner.m_gameObject.activeInHierarchy) Messages.CallByName(e.owner, e.method);
            }
        }
    }
}
