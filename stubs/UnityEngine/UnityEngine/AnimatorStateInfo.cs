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

        // A name matches with or without its layer prefix ("BaseLayer.Run" or "Run").
        public bool IsName(string name) => Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash || Animator.StringToHash("BaseLayer." + name) == nameHash;
    }
}
