/*
 * Rect button built over a transform that holds ButtonUp and ButtonDown children, sized 100 by 60
 * through the SimpleRectButtonBase constructor. A click invokes the stored callback if one is set.
 * The click sound plays through the main menu tab's audio manager when one exists. The wrapped
 * transform is kept for GetTransform and DestroySelf.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class RoleButton : SimpleRectButtonBase
{
    private Boo.Lang.ICallable _callBack;
    private UnityEngine.Transform _transform;

    /// <summary>
    /// The child lookups run before the constructor body, so a null transform throws here.
    /// </summary>
    public RoleButton(UnityEngine.Transform transform, Boo.Lang.ICallable callBack) : base(transform.Find("ButtonUp"), transform.Find("ButtonDown"), ButtonWidth, ButtonHeight)
    {
        this._transform = transform;
        this._callBack = callBack;
    }

    public override void OnClick()
    {
        if (!RuntimeServices.EqualityOperator(this._callBack, (object)null))
        {
            this._callBack.Call(new object[0]);
        }
    }

    public override void PlayClickSound()
    {
        // No sound plays when no MainMenuTab-tagged object exists.
        if (GameObject.FindWithTag("MainMenuTab"))
        {
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    public virtual void DestroySelf()
    {
        UnityEngine.Object.Destroy(this._transform.gameObject);
    }

    public virtual UnityEngine.Transform GetTransform()
    {
        return this._transform;
    }
    [NonSerialized]
    public static int RoleDataKey = 10326;
    [NonSerialized]
    private static int ButtonWidth = 100;
    [NonSerialized]
    private static int ButtonHeight = 60;
    [NonSerialized]
    private static UnityEngine.Vector3 DefaultPosition = new Vector3((float)-432, (float)73, (float)150);
    [NonSerialized]
    private static UnityEngine.Vector3 LeftPosition = new Vector3((float)-520, (float)73, (float)150);
    [NonSerialized]
    private static UnityEngine.Vector3 UpperPosition = new Vector3((float)-464, (float)127, (float)150);
}
