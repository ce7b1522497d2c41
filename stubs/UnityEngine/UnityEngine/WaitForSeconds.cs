// Stand-in for Unity's player: UnityEngine.WaitForSeconds (game time, scaled by Time.timeScale).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
}
