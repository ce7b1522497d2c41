/*
 * Provides entry points for an ad wall, a score query, a load notice and result callbacks. Every
 * body is empty, so the calls and their string arguments have no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoDomobPlugin : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void RequestAdWallDomob()
    {
    }

    public virtual void ScoreQuery()
    {
    }

    public virtual void FinishedLoading(string nonSense)
    {
    }

    public virtual void DomobOnDismissScreen(string adInfo)
    {
    }

    public virtual void DidReceiveGetScoreResult(string scoreStr)
    {
    }

    public virtual void DidReceiveSpendScoreResult(string successStr)
    {
    }
}
