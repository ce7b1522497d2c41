/*
 * Holds one world-boss drop: an item id and its level, read from one column pair of the drop
 * table.
 */
using System;

[Serializable]
internal sealed class WorldBossDropItem {

	public int dropID;

	public int dropLevel;
}
