// Stand-in for Unity's player: UnityEngine.GUIStyleState.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only holds a text colour and a background texture.
    /// </summary>
    [Serializable]
    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }
}
