// Stand-in for Unity's player: UnityEngine.AsyncOperation. Operations of the stand-in finish
// at once or when the player loop completes them (a level load).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;

        internal AsyncOperation(bool done) { m_done = done; }

        public bool isDone => m_done;
        public float progress => m_done ? 1f : 0f;
        public int priority { get; set; }
    }
}
