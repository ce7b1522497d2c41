// Stand-in for Unity's player: UnityEngine.AnimationClip (a length and wrap mode; no curves).
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        // Clips are art that is not here; a made-up clip lasts one second.
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }
}
