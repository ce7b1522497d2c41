/*
 * Two row types for the world boss rank list, both implementing IPlayerRef: RankPlayerFrame, a
 * tappable row for one ranked player, and TextFrame, a plain text row. Each instantiates its own
 * prefab when constructed. Each returns that prefab's transform, a name, and a size value through
 * GetId, and removes the prefab in DestroyView.
 */
using System;
using Boo.Lang;
using Combat;
using UnityEngine;

[Serializable]
public partial class RankPlayerFrame : SimpleRectButtonBase, IPlayerRef {
    private ICallable _callBack;
    private GameObject _frameView;
    private RankPlayerItem _rankPlayerBase;

    /// <summary>
    /// HeaderFieldSize and BeatClickFieldSize are used as localized text ids: the first prefixes
    /// the score, the second is the default name label.
    /// </summary>
    private static int HeaderFieldSize = 10824;

    private static int BeatClickFieldSize = 10825;

    private static int LVFont = 10024;

    private static int WIDTH = 375;

    private static int HeightAvar = 120;

    private static int Height = 135;

    /// <summary>
    /// Builds the row of one ranked player: rank, name after the label nickTextId, and score.
    /// callBack gets the player's item when the row is tapped.
    /// </summary>
    public RankPlayerFrame(ICallable callBack, RankPlayerItem player, int nickTextId) : base(null, null, WIDTH, HeightAvar)
    {
        _callBack = callBack;
        _rankPlayerBase = player;
        _frameView = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/RankPlayerFrame"));
        _frameView.name = GetName();
        // Ranks 1 to 3 are shown in orange and higher ranks in gray; the string.Empty +
        // concatenation turns the rank into text.
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("RankText"), string.Empty + player.GetRank(), player.GetRank() > 3 ? CommonMenuUIData.ColorGrayMedium : CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("NameText"), LocalizationGeneralLogicData.GetText(nickTextId) + player.GetName(), CommonMenuUIData.ColorOrange, true);
        CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("ScoreText"), LocalizationGeneralLogicData.GetText(HeaderFieldSize) + player.GetScore(), CommonMenuUIData.ColorGrayMedium, true);
        SetButtons(_frameView.transform, _frameView.transform);
    }

    public RankPlayerFrame(ICallable callBack, RankPlayerItem player) : this(callBack, player, BeatClickFieldSize) {
    }
    
    public override void OnClick() 
    {
        // The item is passed as the single element of the argument array; with no callback, a tap
        // does nothing.
        if(_callBack!=null) _callBack.Call(new object[]{_rankPlayerBase});
    }

    public override void PlayClickSound() 
    {
        if(_callBack!=null)
        {
            // The sound plays only for rows that have a callback, and only while an object tagged
            // MainMenuTab exists.
            if(GameObject.FindWithTag("MainMenuTab"))
            {
                ((MonoMainMenuTab) GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab))).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
            }
        }
    }

    public virtual void DestroyView() 
    {
        UnityEngine.Object.Destroy(_frameView);
    }

    public virtual Transform GetTransform() 
    {
        return _frameView.transform;
    }

    public virtual int GetId() 
    {
        // Reports the static Height, 135, while the clickable rect given to the base class uses
        // HeightAvar, 120.
        return RankPlayerFrame.Height;
    }

    /// <summary>
    /// The player's id as text, so each player has one row.
    /// </summary>
    public virtual string GetName() 
    {
        return string.Empty+_rankPlayerBase.GetPlayerId();
    }

    protected override void ShowPressedVisual() 
    {
    }

    protected override void ShowReleasedVisual() 
    {
    }
}






[Serializable]
public class TextFrame : IPlayerRef {
    private GameObject _frameView;
    private String _str;
    /// <summary>
    /// Text rows report 60 through GetId, against 135 for player rows.
    /// </summary>
    private static int Height = 60;

    public TextFrame(String str) {
        _str = str;
        _frameView = (GameObject) GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Map/WorldBoss/TextFrame"));
        CommonMenuUIData.SetTextWithFont(_frameView.transform, _str, CommonMenuUIData.ColorGrayMedium, true);
    }
        
    public virtual void DestroyView() 
    {
        UnityEngine.Object.Destroy(_frameView);
    }
        
    public virtual String GetName() 
    {
        // The prefix keeps text row names apart from player rows, whose names are bare player ids;
        // two text rows with the same string share one name.
        return "textframe:"+_str;
    }

    public virtual Transform GetTransform() 
    {
        return _frameView.transform;
    }

    public virtual int GetId() 
    {
        return TextFrame.Height;
    }
}
