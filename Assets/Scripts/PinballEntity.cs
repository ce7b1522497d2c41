/*
 * Pinball state of velocity, radius and frame, starting at rest with radius 60.
 */
using UnityEngine;
using System;

[Serializable]
internal sealed class PinballEntity
{
	public Vector2 velocity;
	public float radius;
	public int frame;
	
	public PinballEntity()
	{
		velocity = Vector2.zero;
		radius = 60;
	}
}
