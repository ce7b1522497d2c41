/*
 * Holds the NPCs and players registered for health display, plus queued popup strings, in three
 * lists that any caller reaches through the lazily created instance; each report logs them through
 * SuperDebug and then empties the popup queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug overlay of a signed build: the health of the units stuck to it and the damage numbers
/// popped at world positions, written to the log once a second.
/// </summary>
[Serializable]
public class MonoGizmoManager : MonoBehaviour
{
    [NonSerialized]
    private static MonoGizmoManager _instance;

    [NonSerialized]
    private static float PopupLifetime = 1f;

    private List<BaseNPC> _npcs = new List<BaseNPC>();

    private List<BasicPlayer> _players = new List<BasicPlayer>();

    private List<string> _popups = new List<string>();

    private float _reportTimeLeft = PopupLifetime;

    public static MonoGizmoManager GetInstance()
    {
        // Also true after the cached component was destroyed, since Unity's null check covers
        // destroyed objects, so a fresh GameObject is made.
        if (_instance == null)
        {
            _instance = (MonoGizmoManager)new GameObject("MonoGizmoManager").AddComponent(typeof(MonoGizmoManager));
        }
        return _instance;
    }

    public virtual void StickNPCHealth(BaseNPC npc)
    {
        // Duplicates are ignored so each unit appears once per report.
        if (!_npcs.Contains(npc)) _npcs.Add(npc);
    }

    public virtual void StickPlayerHealth(BasicPlayer player)
    {
        if (!_players.Contains(player)) _players.Add(player);
    }

    public virtual void PopupTextAtWorld(Vector3 position, string text)
    {
        _popups.Add(text + " @" + position);
    }

    public virtual void Update()
    {
        _reportTimeLeft = _reportTimeLeft - Time.deltaTime;
        // Example: at 0.3 seconds a frame, the countdown runs 1, 0.7, 0.4, 0.1, -0.2, so the
        // fourth frame reports.
        if (_reportTimeLeft > 0)
        {
            return;
        }
        // The overshoot below zero is discarded rather than carried into the next countdown.
        _reportTimeLeft = PopupLifetime;
        // Destroyed or killed NPCs are dropped before logging, so a dead unit is never read.
        _npcs.RemoveAll(npc => npc == null || npc.IsKilled());
        for (int index = 0; index < _npcs.Count; index++)
        {
            SuperDebug.Log(SuperDebug.ENTITY, "NPC hp " + _npcs[index].GetHpRatio());
        }
        for (int index = 0; index < _players.Count; index++)
        {
            SuperDebug.Log(SuperDebug.ENTITY, "Player hp " + _players[index].GetHpFraction());
        }
        for (int index = 0; index < _popups.Count; index++)
        {
            SuperDebug.Log(SuperDebug.ENTITY, _popups[index]);
        }
        // Each popup is logged in exactly one report.
        _popups.Clear();
    }
}
