using UnityEngine;

/// <summary>
/// The glowing trail behind a sword wave. SwordWave sets its width and colour as the wave grows
/// and fades; the trail's material takes the colour.
/// </summary>
[System.Serializable]
public class BladeTrail : MonoBehaviour
{
    private float _trailWidth;
    private Color _trailColor = Color.white;

    public float TrailWidth
    {
        get { return _trailWidth; }
        set { _trailWidth = value; }
    }

    public Color TrailColor
    {
        get { return _trailColor; }
        set
        {
            _trailColor = value;
            if (renderer != null && renderer.material != null) renderer.material.color = value;
        }
    }
}
