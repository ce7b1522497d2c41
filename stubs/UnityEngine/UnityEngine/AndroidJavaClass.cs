// Stand-in for Unity's player: UnityEngine.AndroidJavaClass (see AndroidJavaObject: no device, calls are logged).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
