// Stand-in for SimpleJSON's JSONClass: a JSON object, its members kept in their written order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private List<string> m_Keys = new List<string>();
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                // Unlike SimpleJSON, which throws on a null key and gives a lazy node holding this
                // object and key so assignment adds the member, this gives a lazy node with
                // neither.
                if (aKey != null && m_Dict.TryGetValue(aKey, out node))
                    return node;
                return new JSONLazyCreator();
            }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_Keys.Count)
                    return new JSONLazyCreator();
                return m_Dict[m_Keys[aIndex]];
            }
            set
            {
                if (aIndex >= 0 && aIndex < m_Keys.Count)
                    m_Dict[m_Keys[aIndex]] = value;
                else
                    Add(null, value);
            }
        }

        public override int Count
        {
            get { return m_Keys.Count; }
        }

        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (string key in m_Keys)
                    yield return m_Dict[key];
            }
        }

        public override IEnumerable<string> Keys
        {
            get { return m_Keys.ToArray(); }
        }

        public override bool ContainsKey(string aKey)
        {
            return aKey != null && m_Dict.ContainsKey(aKey);
        }

        // A null key stores the item under a fresh unique key, as SimpleJSON does.
        public override void Add(string aKey, JSONNode aItem)
        {
            // Only null is replaced; SimpleJSON gives an empty key a fresh one too.
            if (aKey == null)
                aKey = System.Guid.NewGuid().ToString();
            if (!m_Dict.ContainsKey(aKey))
                m_Keys.Add(aKey);
            m_Dict[aKey] = aItem;
        }

        public override JSONNode Remove(string aKey)
        {
            JSONNode node;
            if (aKey == null || !m_Dict.TryGetValue(aKey, out node))
                return null;
            m_Dict.Remove(aKey);
            m_Keys.Remove(aKey);
            return node;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (string key in m_Keys)
                yield return new KeyValuePair<string, JSONNode>(key, m_Dict[key]);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                JSONNode node = m_Dict[m_Keys[i]];
                sb.Append(Quote(m_Keys[i])).Append(':').Append(node == null ? "null" : node.ToString());
            }
            return sb.Append('}').ToString();
        }
    }
}
