// Stand-in for the UnityScript runtime that Unity's player ships: UnityScript.Lang.Array, the
// dynamic, untyped list of UnityScript (JavaScript-style Push/Pop/Shift/Unshift and friends).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityScript.Lang
{
    /// <summary>
    /// Keeps every item in one List&lt;object&gt;, through which each member works. Setting length,
    /// or an index at or past the end, pads the list with nulls. Pop and Shift give null on an
    /// empty array. ToString joins the items with commas.
    /// </summary>
    [Serializable]
    public class Array : IList
    {
        readonly List<object> m_items = new List<object>();

        public Array() { }

        public Array(int capacity) { m_items.Capacity = capacity; }

        // With one collection argument the collection's items are taken, as UnityScript does.
        public Array(params object[] items)
        {
            if (items.Length == 1 && items[0] is IEnumerable e && !(items[0] is string))
                foreach (object o in e) m_items.Add(o);
            else m_items.AddRange(items);
        }

        public int length
        {
            get => m_items.Count;
            set
            {
                if (value < m_items.Count) m_items.RemoveRange(value, m_items.Count - value);
                while (m_items.Count < value) m_items.Add(null);
            }
        }

        public int Count => m_items.Count;

        public object this[int index]
        {
            get => m_items[index];
            set
            {
                if (index >= m_items.Count) length = index + 1;
                m_items[index] = value;
            }
        }

        public int Add(object value)
        {
            m_items.Add(value);
            return m_items.Count - 1;
        }

        public int Push(object value)
        {
            m_items.Add(value);
            return m_items.Count;
        }

        public int push(object value) => Push(value);

        public object Pop()
        {
            if (m_items.Count == 0) return null;
            object last = m_items[m_items.Count - 1];
            m_items.RemoveAt(m_items.Count - 1);
            return last;
        }

        public object Shift()
        {
            if (m_items.Count == 0) return null;
            object first = m_items[0];
            m_items.RemoveAt(0);
            return first;
        }

        public int Unshift(params object[] values)
        {
            m_items.InsertRange(0, values);
            return m_items.Count;
        }

        public void RemoveAt(int index) => m_items.RemoveAt(index);
        public void Remove(object value) => m_items.Remove(value);
        public void Insert(int index, object value) => m_items.Insert(index, value);
        public void Clear() => m_items.Clear();
        public bool Contains(object value) => m_items.Contains(value);
        public int IndexOf(object value) => m_items.IndexOf(value);

        public void Sort() => m_items.Sort(Comparer.Default.Compare);
        public void Sort(IComparer comparer) => m_items.Sort(comparer.Compare);
        public void Sort(Comparison<object> comparison) => m_items.Sort(comparison);

        public Array Concat(params ICollection[] collections)
        {
            Array result = new Array();
            result.m_items.AddRange(m_items);
            foreach (ICollection c in collections)
                foreach (object o in c) result.m_items.Add(o);
            return result;
        }

        public string Join(string separator)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_items.Count; i++)
            {
                if (i > 0) sb.Append(separator);
                sb.Append(m_items[i]);
            }
            return sb.ToString();
        }

        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, m_items.Count);
            for (int i = 0; i < m_items.Count; i++)
                result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(m_items[i], type), i);
            return result;
        }

        public override string ToString() => Join(",");

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();

        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        void ICollection.CopyTo(System.Array array, int index) => ((ICollection)m_items).CopyTo(array, index);
    }
}
