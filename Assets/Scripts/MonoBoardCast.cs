/*
 * Shortens a broadcast message and slides its label up from 100 units below its placed spot;
 * HandleTweenAlphaEnd destroys the whole object.
 */
using UnityEngine;

[System.Serializable]
public class MonoBoardCast : MonoBehaviour {
    public virtual void Init(string msg) {
        string preStr = msg.Substring(0, 8);
        string tailStr = msg.Substring(msg.Length - 3, 3);
        // Keeps the first 8 and last 3 characters; for a 30-character message the 19 in between
        // become 14 plus "...", giving 28 in all. Under 11 characters Substring throws.
        msg = msg.Substring(8, msg.Length - 11);
        if (msg.Length > 14)
            msg = msg.Substring(0, 14) + "...";
        msg = preStr + msg + tailStr;
        Transform t = transform.Find("UI Root (2D)/Camera/Anchor/Panel/BoardCast");
        ((UILabel)(t.Find("Label") as Transform).GetComponent(typeof(UILabel))).text = msg;
        ((TweenPosition)(t as Transform).GetComponent(typeof(TweenPosition))).from = t.localPosition + new Vector3(0, -100, 0);
        ((TweenPosition)(t as Transform).GetComponent(typeof(TweenPosition))).to = t.localPosition;
    }

    public virtual void HandleTweenAlphaEnd() {
        Destroy(gameObject);
    }
}
