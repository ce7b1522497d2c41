// Stand-in for Unity's player: UnityEngine.AnimatorStateInfo, what an Animator layer plays now.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int nameHash, float normalizedTime, float length)
        {
            this.nameHash = nameHash;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public int nameHash { get; }
        public float normalizedTime { get; }
        public float length { get; }
        public bool loop => false;
    }
}
