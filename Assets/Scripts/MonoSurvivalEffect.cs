/*
 * Cycles eight children named P001 to P008 in pairs. Every SwitchInterval seconds, one of P001 to
 * P004 is shown at full scale and its partner four numbers higher is shrunk to zero. The other
 * three of P005 to P008 are restored to full scale.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoSurvivalEffect : MonoBehaviour
{
    /// <summary>
    /// Current item, kept in the range 1 to ItemCount.
    /// </summary>
    private int _currentItem;

    private float _currentTimeLeft;

    [NonSerialized]
    private static float SwitchInterval = 1f;

    [NonSerialized]
    private static int ItemCount = 4;

    public MonoSurvivalEffect()
    {
    }

    public virtual void Awake()
    {
        // Awake hides every first-group item, then shows item 1 and hides its partner P005.
        for (int i = 1; i <= MonoSurvivalEffect.ItemCount; i++)
        {
            this.transform.Find("P00" + i).localScale = Vector3.zero;
        }

        this._currentItem = 1;
        this.transform.Find("P00" + (this._currentItem + MonoSurvivalEffect.ItemCount)).localScale = Vector3.zero;
        this.transform.Find("P00" + this._currentItem).localScale = Vector3.one;
        this._currentTimeLeft = MonoSurvivalEffect.SwitchInterval;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this._currentTimeLeft -= Time.deltaTime;
        if (this._currentTimeLeft < 0f)
        {
            // Wraps 4 to 1: (4 + 1) % 4 = 1, while 3 becomes 4 because (3 + 1) % 4 = 0 is mapped
            // to ItemCount.
            this._currentItem = (this._currentItem + 1)%MonoSurvivalEffect.ItemCount;
            if (this._currentItem == 0)
            {
                this._currentItem = MonoSurvivalEffect.ItemCount;
            }

            // All second-group items are restored before the current item's partner is hidden
            // again below.
            for (int i = 5; i <= MonoSurvivalEffect.ItemCount*2; i++)
            {
                this.transform.Find("P00" + i).localScale = Vector3.one;
            }

            for (int i = 1; i <= MonoSurvivalEffect.ItemCount; i++)
            {
                this.transform.Find("P00" + i).localScale = Vector3.zero;
            }

            this.transform.Find("P00" + this._currentItem).localScale = Vector3.one;
            this.transform.Find("P00" + (this._currentItem + MonoSurvivalEffect.ItemCount)).localScale = Vector3.zero;
            this._currentTimeLeft = MonoSurvivalEffect.SwitchInterval;
        }
    }
}
