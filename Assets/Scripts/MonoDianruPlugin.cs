/*
 * Provides entry points for an ad wall, a score query and their callbacks; every method body is
 * empty, so each call does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoDianruPlugin : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void RequestAdWall()
    {
    }

    public virtual void ScoreQuery()
    {
    }

    public virtual void DianruOnDismissScreen(string adInfo)
    {
    }

    public virtual void DidReceiveGetScoreResult(string scoreStr)
    {
    }

    public virtual void DidReceiveSpendScoreResult(string successStr)
    {
    }
}
