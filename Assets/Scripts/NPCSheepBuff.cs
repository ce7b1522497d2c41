/*
 * NPC buff that turns the NPC into a sheep. OnAdded stops its attack, spawns a sheep model
 * attached to the NPC, hides the NPC by zeroing its Y scale and prepares a sound. On each
 * ApplyEffect call while the NPC lives, it sets SHEEP_SLOW_RATIO to 0.5, keeps the sheep on the
 * NPC and facing with it, and passes the NPC a random offset renewed every 1 to 1.5 seconds; the
 * sound plays once after a random delay under one second. Release undoes the scale, slow and
 * offset, restores attack mode if the NPC is alive, and destroys the model and the sound.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCSheepBuff : BaseNPCBuff
{
	/// <summary>
	/// 随机位置
	/// </summary>
	public Vector3 _randPosition;
	/// <summary>
	/// 改变位置时间
	/// </summary>
	public float _changePositionTime;
	protected Transform _sheepShape;
	protected AudioSource _audioSource;
	//播放声音的剩余时间
	protected float _playSoundTimeLeft = 0.0f;
	//绵羊大小
	protected float _scale = 0.0f;

	public NPCSheepBuff(BaseNPC npc, float time) : base(time, npc, BuffData.BuffTypeId12)
	{
		// Bosses get a sheep 1.3 times the normal size.
		_scale = npc.IsBoss() ? 1.3f : 1.0f;
	}

	public override void OnAdded()
	{
		_npc.StopAttack();
		_sheepShape = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("NPC/SheepNPC"))).transform;
		_sheepShape.position = _npc.GetPosition();
		//模拟我放反了朝向
		float tempY = _sheepShape.localScale.z;
		// X and Y both take the Z scale before the size factor is applied.
		_sheepShape.localScale = new Vector3(tempY, tempY, _sheepShape.localScale.z);
		//绵羊大小
		_sheepShape.localScale = _sheepShape.localScale * _scale;
		//attach
		_npc.attachTransform(_sheepShape);
		// Sets the NPC's own Y scale to zero so only the sheep model shows; Release restores Y
		// from Z.
		_npc.GetTransform().localScale = new Vector3(_npc.GetTransform().localScale.x, 0, _npc.GetTransform().localScale.z);
		//数值初始化
		_changePositionTime = 0;
		// Each component is uniform in -100..100; for example, Random.value 0.25 gives -50.
		_randPosition = new Vector3(UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100);
		//声音初始化
		_audioSource = ((GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.SheepSound))).GetComponent(typeof(AudioSource)) as AudioSource;
		_audioSource.loop = false;
		_playSoundTimeLeft = UnityEngine.Random.value;
		if (_npc.getHPBar() != null)
			_npc.getHPBar().setBuffIcon(new int[]{NPCData.KindIndex24,NPCData.KindIndex25,
			NPCData.KindIndex26,NPCData.KindIndex27});
	}

	protected override void ApplyEffect()
	{
		if (_npc.IsKilled())
		{
			// Hides the sheep model at once when the NPC dies, ahead of Release.
			_sheepShape.localScale = Vector3.zero;
			ExpireNow();
		}
		else
		{
			_npc.SHEEP_SLOW_RATIO = 0.5f;
			_sheepShape.position = _npc.GetPosition();
			//模拟我左右朝向搞反
			float tempX = _npc.IsFacingLeft() ? _sheepShape.localScale.z : -_sheepShape.localScale.z;
			_sheepShape.localScale = new Vector3(tempX, _sheepShape.localScale.y, _sheepShape.localScale.z);
			_changePositionTime -= Time.deltaTime;
			if (_changePositionTime < 0)
			{
				// Example: Random.value 0.6 gives the next change in 1.3 seconds.
				_changePositionTime = 1+UnityEngine.Random.value/2;
				_randPosition = new Vector3(UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100,UnityEngine.Random.value*200-100);
			}
			_npc.changePosition(_randPosition);
			// The delay turns negative on exactly one call, so the sound is tried only then and
			// never again.
			if (_playSoundTimeLeft >=0)
			{
				_playSoundTimeLeft -= Time.deltaTime;
				if (_playSoundTimeLeft <0)
					if (!_audioSource.isPlaying && !AudioGeneralLogicV2.IsSoundMuted())
						_audioSource.Play();
			}
		}
	}

	public override void Release()
	{
		MonoBasicLevel.levelManager.GetParticleManager().AddBornEffect(_npc.GetPosition(), false);
		// A killed NPC is not switched back to attack mode.
		if (!_npc.IsKilled())
			_npc.changeAttackMode();
		_npc.SHEEP_SLOW_RATIO = 0;
		_npc.GetTransform().localScale = new Vector3(_npc.GetTransform().localScale.x,_npc.GetTransform().localScale.z ,_npc.GetTransform().localScale.z);
		_npc.detachTransform();
		_npc.changePosition(Vector3.zero);
		_sheepShape.localScale = new Vector3(0,0,_sheepShape.localScale.z);
		//destroy sources
		UnityEngine.Object.Destroy(_sheepShape.gameObject);
		UnityEngine.Object.Destroy(_audioSource.gameObject);
		if (_npc.getHPBar() != null)
			_npc.getHPBar().removeBuffIcon(new int[]{NPCData.KindIndex24,NPCData.KindIndex25,
			NPCData.KindIndex26,NPCData.KindIndex27});
	}
}
