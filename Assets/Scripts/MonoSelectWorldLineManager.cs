/*
 * Runs the panel for choosing a world line. Start labels each button according to whether its line
 * is the current one, slides the line sprites in from the right one after another, and fills the
 * recommendation labels. A tap reads the line number from the last character of the button's name,
 * closes the panel, and sends a change request only when the line differs from the current one.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MonoSelectWorldLineManager : MonoBehaviour
{
    /// <summary>
    /// Order matters: index i stands for world line i + 1, and its text ids are offset by i.
    /// </summary>
    public GameObject[] _buttonSelectWorldLineList;

    public GameObject[] _spriteWorldLineList;

    public UILabel[] _labelRecommendLevelList;

    public float _inDelayStep;

    private int _selectID;

    private static int TEXT_RECOMMEND_LEVEL=10863;

    private static int TEXT_WORLDLINE_ENABLE=10866;

    private static int TEXT_WORLDLINE_DISABLE=10872;

    private static int TEXT_WORLDLINE_LOCKED=10054;

    private static int TEXT_WORLDLINE_LIMIT=10915;

    private static int TEXT_WORLDLINE1=10006;

    private static int TEXT_WORLDLINE2=10012;

    public virtual void Start()
    {
        int _loc1 = 0;
        while (_loc1 < _buttonSelectWorldLineList.Length)
        {
            GameObject _loc2 = _buttonSelectWorldLineList[_loc1];
            UIEventListener.Get(_loc2).onClick=SelectWorldLine;
            int _loc3 = InsideWorldGeneralLogic.GetWorldLine();
            // The current line's button takes its text from the TEXT_WORLDLINE_DISABLE run and the
            // others from TEXT_WORLDLINE_ENABLE; for index 1 that is id 10873 or 10867.
            if (_loc3 == _loc1+1)
            {
                ((UILabel)_loc2.transform.Find("WorldLineLabel").GetComponent(typeof(UILabel))).text=LocalizationGeneralLogicData.GetText(TEXT_WORLDLINE_DISABLE+_loc1);
            }
            else
            {
                ((UILabel)_loc2.transform.Find("WorldLineLabel").GetComponent(typeof(UILabel))).text=LocalizationGeneralLogicData.GetText(TEXT_WORLDLINE_ENABLE+_loc1);
            }
            _loc1++;
        }
        _loc1 = 0;
        while (_loc1 < _spriteWorldLineList.Length)
        {
            GameObject _loc4 = _spriteWorldLineList[_loc1];
            TweenPosition _loc5 = TweenPosition.Begin(_loc4,1.0F,Vector3.zero);
            _loc5.to=_loc4.transform.localPosition;
            _loc5.from=_loc5.to+new Vector3(1200.0F,0.0F,0.0F);
            // Sprite i starts 1200 units to the right; with a step of 0.1 the third sprite waits
            // 0.2 + 2 × 0.1 = 0.4 s.
            _loc5.delay=0.2F+(float)(_loc1)*_inDelayStep;
            _loc4.transform.localPosition=_loc5.from;
            _loc1++;
        }
        _loc1 = 0;
        while (_loc1 < _labelRecommendLevelList.Length)
        {
            UILabel _loc6 = _labelRecommendLevelList[_loc1];
            _loc6.text=LocalizationGeneralLogicData.GetText(TEXT_RECOMMEND_LEVEL+_loc1);
            _loc1++;
        }
    }

    public virtual void SelectWorldLine(GameObject go)
    {
        _selectID=UnityBuiltins.parseInt(go.name.Substring(go.name.Length-1));
        StartSelectWorldLine();
    }

    public virtual void Update()
    {
    }

    public virtual void Destroy()
    {
        Destroy(gameObject);
    }

    public virtual void StartSelectWorldLine()
    {
        // Unity destroys the object at the end of the frame, so the request below still runs.
        Destroy();
        int _loc1 = InsideWorldGeneralLogic.GetWorldLine();
        int _loc2 = _selectID;
        if (_loc2 != _loc1)
        {
            RequestStatusManager.SendInsideWorldChangeLine(_loc2);
        }
    }
}
