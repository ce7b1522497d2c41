// Stand-in for Unity's player: UnityEngine.YieldInstruction, the base of what coroutines yield.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
