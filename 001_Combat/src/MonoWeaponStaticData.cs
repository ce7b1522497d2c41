using System;
using UnityEngine;

/// <summary>
/// Per-weapon static data arrays exposed for editing on a component; the lifecycle methods have no
/// bodies.
/// </summary>
[Serializable]
public class MonoWeaponStaticData : MonoBehaviour
{
	public Vector2[] SHOOT_POSITION_OFFSET;

	public float[] CAMERA_SHAKE_TIME;

	public float[] CAMERA_SHAKE_RANGE;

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
