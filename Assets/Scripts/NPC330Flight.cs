/*
 * Sets up a flying NPC variant. The constructor tags the type id, then InitializeNpc scales attack
 * and HP by design level, gives a five-second life and starts the born animation in the initial
 * state.
 */
using System;
using UnityEngine;
using Combat;

[Serializable]
public class NPC330Flight : NPC320Flight
{
	public NPC330Flight(	GameObject Obj,
							int MMID,
							int SCppID,
							int EnemyType,
							int LevelDifficulty,
							bool LoadPlayedSoFar):base (Obj, MMID, SCppID, EnemyType, LevelDifficulty, LoadPlayedSoFar)
	{
		// This runs after the base constructor has finished, and the static id it writes is shared
		// by every NPCAutomatic type.
		NPCAutomatic.ObjectTypeId = DynamicObjectData.ObjectIdEntry40;
	}

	protected override void InitializeNpc()
	{
		_attackValue = NPC_330_Data.GetScaledVerticalOffset(MonoBasicLevel.levelManager.GetDesignLevelIndex());
		_HP = new BoundedResource(NPC_330_Data.GetScaledHorizontalOffset(MonoBasicLevel.levelManager.GetDesignLevelIndex()), false);

		_existTimeLeft = 5f;
		// With FlashUpTime at 0.3 this is 4.8, so flashing starts 0.2 s before the 5 s life runs
		// out.
		_flashTimeLeft = _existTimeLeft - NPCAutomatic.FlashUpTime + 0.1f;

		STATE_KEEP_TIME = new float[] { 0.333f, 0, 0 };

		BORN_ANI = "Monster02Born";
		RUN_ANI = "Monster02Run";
		HIT_ANI = "Monster02Hit";

		_dynamicObjAnimation[BORN_ANI].wrapMode = WrapMode.Clamp;
		_dynamicObjAnimation[RUN_ANI].wrapMode = WrapMode.Loop;
		_dynamicObjAnimation[RUN_ANI].speed = 1.75f;	///Give some speed to run animation
		_dynamicObjAnimation[HIT_ANI].wrapMode = WrapMode.Clamp;

		_dynamicObjAnimation.Play(BORN_ANI);
		_currentState = NPCAutomatic.InitialStateIndex;
		_currentStateTimeLeft = STATE_KEEP_TIME[NPCAutomatic.InitialStateIndex];
	}
}
