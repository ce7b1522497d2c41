/*
 * Makes a player fragile for a set time by writing the fragile ratio to the player every tick and
 * zeroing it on Release. A particle parented to the player shows the debuff, and a one-shot sound
 * plays unless sound is muted. Release stops the particle's emission and destroys the sound
 * object.
 */
using System;
using UnityEngine;
[Serializable]
public class FragileBuff : BasePlayerBuff
{
	private SafeFloat _fragileRatio;
	protected GameObject _fragileParticle;
	protected AudioSource _audioSource;
	
	public FragileBuff(BasicPlayer player, float ratio, float time) : base(time, player, BuffData.BuffTypeId11)
	{
		_fragileRatio = new SafeFloat(ratio);
	}
	
	public override void OnAdded()
	{
		_fragileParticle = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("Effect/PureParticle/FragileParticle") as GameObject);
		_fragileParticle.transform.parent = _player.GetTransform();
		_fragileParticle.renderer.materials[0].renderQueue = ParticleData.MATERIAL_ATTACK;
		_fragileParticle.transform.localPosition = new Vector3(0, 200, 5);
		if(!AudioGeneralLogicV2.IsSoundMuted())
		{
			_audioSource = (AudioSource) ((GameObject)GameObject.Instantiate(AssetBundleDataV2.LoadAsset(AudioData.DebuffSound) as GameObject)).GetComponent(typeof(AudioSource));
			_audioSource.loop = false;
			_audioSource.Play();
		}
	}
	
	protected override void ApplyEffect()
	{
		// A dead player ends the buff before the ratio is written again.
		if(_player.IsDead2())
		{
			ExpireNow();
			return;
		}
		
		_player.FRAGILE_RATIO.value = _fragileRatio.value;
		if(_fragileParticle)
		{
			// Each tick the particle's depth is set to 5 for non-players and to -5 for players.
			int flag = !_player.IsPlayer() ? 5 : -5;
			Vector3 tmpPos = _fragileParticle.transform.localPosition;
			tmpPos.z = flag;
			_fragileParticle.transform.localPosition = tmpPos;
		}
	}
	
	public override void Release()
	{
		_player.FRAGILE_RATIO.value = 0;
		if(_fragileParticle) _fragileParticle.particleEmitter.emit = false;
		if(_audioSource) MonoBehaviour.Destroy(_audioSource.gameObject);
	}
}
