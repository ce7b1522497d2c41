using System;
using UnityEngine;

/// <summary>
/// Particle sets that game objects play by one id: each set names the pooled particle type it
/// spawns (index 0 unused).
/// </summary>
[Serializable]
public class GameParticleData
{
    [NonSerialized] public static int PARTICLE_SET_ID_ENEMY_BOMB = 1;
    [NonSerialized] public static int[] PARTICLE_SET_TYPE = new int[] { 0, ParticleData.NPC_BOMB_EXPLODE };
}
