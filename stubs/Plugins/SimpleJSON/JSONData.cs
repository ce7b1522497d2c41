// Stand-in for SimpleJSON's JSONData: a leaf (string, number, bool or null) kept as its text.
namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;
        private bool m_Quoted;

        public JSONData(string aData)
        {
            m_Data = aData;
            m_Quoted = true;
        }

        internal JSONData(string aData, bool aQuoted)
        {
            m_Data = aData;
            m_Quoted = aQuoted;
        }

        public JSONData(int aData)
        {
            AsInt = aData;
        }

        public JSONData(float aData)
        {
            AsFloat = aData;
        }

        public JSONData(bool aData)
        {
            AsBool = aData;
        }

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; m_Quoted = true; }
        }

        public override int AsInt
        {
            get { return base.AsInt; }
            set { base.AsInt = value; m_Quoted = false; }
        }

        public override float AsFloat
        {
            get { return base.AsFloat; }
            set { base.AsFloat = value; m_Quoted = false; }
        }

        public override bool AsBool
        {
            get { return base.AsBool; }
            set { base.AsBool = value; m_Quoted = false; }
        }

        public override string ToString()
        {
            // Numbers, bools and null are written bare here; SimpleJSON's JSONData quotes every
            // value.
            return m_Quoted ? Quote(m_Data) : (m_Data ?? "null");
        }
    }
}
