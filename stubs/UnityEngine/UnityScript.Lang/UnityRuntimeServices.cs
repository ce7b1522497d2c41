// Stand-in for the UnityScript runtime that Unity's player ships:
// UnityScript.Lang.UnityRuntimeServices. A `for (x in list)` loop enumerates through
// GetEnumerator, and Update writes a changed loop variable back into a list.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj == null) throw new NullReferenceException("Object reference not set to an instance of an object.");
            if (obj is IEnumerator e) return e;
            if (obj is IList list && !list.IsReadOnly && !(obj is Array)) return new ListUpdateableEnumerator(list);
            if (obj is IEnumerable enumerable) return enumerable.GetEnumerator();
            throw new ArgumentException("Cannot iterate over " + obj.GetType() + ".");
        }

        public static void Update(IEnumerator e, object newValue)
        {
            if (e is ListUpdateableEnumerator u) u.Update(newValue);
        }

        // Enumerates a list by index so that the current item can be replaced.
        sealed class ListUpdateableEnumerator : IEnumerator
        {
            readonly IList m_list;
            int m_index = -1;

            internal ListUpdateableEnumerator(IList list) { m_list = list; }

            public object Current => m_list[m_index];

            public bool MoveNext() => ++m_index < m_list.Count;

            public void Reset() => m_index = -1;

            internal void Update(object newValue)
            {
                if (m_index >= 0 && m_index < m_list.Count && !Equals(m_list[m_index], newValue)) m_list[m_index] = newValue;
            }
        }
    }
}
