// Stand-in for Unity's player: UnityEngine.WaitForEndOfFrame (resumes after LateUpdate).
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
