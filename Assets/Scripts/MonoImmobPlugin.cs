/*
 * Provides entry points for an ad wall and a score query, plus callbacks for ad receipt, failure,
 * screen present and dismiss, and score query or reduction. Every method body is empty, so each
 * call does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoImmobPlugin : MonoBehaviour
{
    [NonSerialized]
    public static string AdWall = "AdWall";

    public virtual void Awake()
    {
    }

    public virtual void RequestAdWall()
    {
    }

    public virtual void ScoreQuery()
    {
    }

    public virtual void ImmobViewDidReceiveAd(string adunitID)
    {
    }

    public virtual void ImmobOnDismissScreen(string adInfo)
    {
    }

    public virtual void ImmobOnPresentScreen()
    {
    }

    public virtual void ImmobViewDidFailReceiveError(string adInfo)
    {
    }

    public virtual void ImmobViewQueryScore(string adInfo)
    {
    }

    public virtual void ImmobViewReduceScore(string adInfo)
    {
    }
}
