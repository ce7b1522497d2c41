using UnityEngine;
using Combat;

[System.Serializable]
public class BlankCollision : IAttackerUnit {

private Vector3 _position;
private float _radius;

public BlankCollision(float inPosX,float inPosZ,float inRadius)
{
	_position = new Vector3(inPosX,0,inPosZ);
	_radius = inRadius;
}

public virtual Vector3 GetPosition()
{
	return _position;
}

public virtual int GetTouchRadius()
{
	// Every size query returns the radius truncated to an int. A radius of 2.7 gives 2.
	return (int)_radius;
}

public virtual int GetRadius()
{
	return (int)_radius;
}

public virtual int GetFaction()
{
	return (int)(_radius);
}

public virtual int GetBlockRadius()
{
	return (int)_radius;
}

public virtual int GetReach()
{
	return  (int)_radius;
}

public virtual float GetHeightValue()
{
	return 1;
}

public virtual int GetClass()
{
	return EntityData.BLANK_COLLISION;
}

/// <summary>
/// Always reported alive and as a player.
/// </summary>
public virtual bool IsAlive()
{
	return true;
}

public virtual bool IsPlayer()
{
	return true;
}

}
