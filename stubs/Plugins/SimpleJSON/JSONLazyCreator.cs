// Stand-in for SimpleJSON's JSONLazyCreator: what a missing key or index gives; it equals null.
namespace SimpleJSON
{
    internal class JSONLazyCreator : JSONNode
    {
        public override string ToString()
        {
            return "";
        }
    }
}
