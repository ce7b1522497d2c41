using System;
using UnityEngine;

/// <summary>
/// Per-weapon static data arrays exposed for editing on a component; the lifecycle methods have no
/// bodies.
/// </summary>
[Serializable]
public class MonoWeaponStaticData : MonoBehaviour
{
	// By weapon id (0 the fist, then the rows of the weapon table), as the prefab holds them.
	public Vector2[] SHOOT_POSITION_OFFSET = { new Vector2(40, 60), new Vector2(70, 62), new Vector2(75, 60), new Vector2(80, 58), new Vector2(95, 64), new Vector2(85, 70), new Vector2(50, 60), new Vector2(30, 80), new Vector2(70, 62), new Vector2(80, 58), new Vector2(50, 60), new Vector2(75, 56), new Vector2(30, 40) };

	public float[] CAMERA_SHAKE_TIME = { 0.1f, 0.1f, 0.2f, 0.1f, 0.25f, 0.3f, 0.15f, 0.2f, 0.1f, 0.1f, 0.15f, 0.1f, 0.2f };

	public float[] CAMERA_SHAKE_RANGE = { 4f, 3f, 8f, 4f, 10f, 12f, 6f, 8f, 3f, 4f, 6f, 3f, 8f };

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
