/*
 * Configures a BossSealArea from constructor arguments, starting with its full exist time.
 * SetSpawnPosition copies the given x and sets z one unit below the given z, keeping the current
 * y.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class NPCSealArea : BossSealArea
{
	public NPCSealArea(GameObject Obj, int MMID, int SCppID, int EnemyType, float AttackValue, float ExistTimeMax, int AttackRangeMax) : base(Obj, MMID, SCppID, EnemyType)
	{
		_attackValue = AttackValue;
		_existTimeMax = ExistTimeMax;
		_existTimeLeft = ExistTimeMax;
		_attackRangeMax = AttackRangeMax;
	}

	public virtual void SetSpawnPosition(Vector3 position)
	{
		Vector3 newPosition = _dynamicObjTransform.position;
		newPosition.x = position.x;
		_dynamicObjTransform.position = newPosition;
		newPosition = _dynamicObjTransform.position;
		newPosition.z = position.z - 1;
		_dynamicObjTransform.position = newPosition;
	}
}
