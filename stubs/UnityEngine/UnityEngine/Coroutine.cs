// Stand-in for Unity's player: UnityEngine.Coroutine, the handle of a started coroutine.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal bool endOfFrame;
        internal int resumeFrame;
        internal float waitUntil;
        internal object waitFor;

        internal Coroutine() { }
    }
}
