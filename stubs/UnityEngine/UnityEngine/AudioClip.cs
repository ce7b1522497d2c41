// Stand-in for Unity's player: UnityEngine.AudioClip, a sound's length and format (nothing is played).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
