/*
 * Links a GameObject to an InsideWorldInfiniteLevelButton: Init stores the button, and DoRefresh
 * and DoPassingRefresh forward to its load and random-select methods, so Init must come first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonoInsideWorldInfiniteButtonScript : MonoBehaviour
{
    [NonSerialized]
    private InsideWorldInfiniteLevelButton _baseBtn;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

	public virtual void Update()
	{
	}

    public virtual void Init(InsideWorldInfiniteLevelButton baseBtn) { _baseBtn = baseBtn; }

    public virtual void DoRefresh() { _baseBtn.LoadInfiniteLevel(); }

    public virtual void DoPassingRefresh() { _baseBtn.SelectRandomLevel(); }
}
