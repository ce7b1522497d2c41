using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-level HUD: the controller, the friend and pause buttons, the combo and kill counters, the PvP
/// clock and tips, and the numbers that fly up from hit or healed units.
/// </summary>
[Serializable]
public class InLevelUIManagerV3
{
    [NonSerialized]
    private static float FlyTextLifetime = 0.8f;

    [NonSerialized]
    private static float FlyTextRiseSpeed = 120f;

    [NonSerialized]
    private static float FlyTextSideShift = 30f;

    // Colours of the fly text by type: 0 normal hit, 1 critical, 2 heal, 3 dodge.
    [NonSerialized]
    private static Color[] FlyTextColors = new Color[] { Color.white, new Color(1f, 0.6f, 0f, 1f), Color.green, Color.gray };

    private bool _isPvP;

    private GameObject _uiView;

    private SimpleController _controller;

    private InLevelFriendButton _friendButton;

    private LevelPauseButton _pauseButton;

    private bool _controlsLocked;

    private bool _countersStopped;

    private int _finalCombo;

    private int _finalKills;

    private float _tipsTimeLeft;

    private bool _clockRunning;

    private bool _clockCountsDown;

    private float _clockTime;

    private List<GameObject> _flyTexts;

    private List<float> _flyTextTimes;

    public InLevelUIManagerV3(bool isPvP)
    {
        _isPvP = isPvP;
        _flyTexts = new List<GameObject>();
        _flyTextTimes = new List<float>();
        _uiView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.InLevelUIPath));
        _controller = new SimpleController(_uiView, _uiView.transform.Find("Controller/WeaponLR"), PlayerGeneralLogicV2.GetWeaponLevels());
        _friendButton = new InLevelFriendButton(_uiView.transform.Find("FriendButton/Up"), _uiView.transform.Find("FriendButton/Down"), 128, 128);
        _pauseButton = new LevelPauseButton(_uiView.transform.Find("PauseButton/Up"), _uiView.transform.Find("PauseButton/Down"));
    }

    // Runs when the level is initialized: a PvP level has no friend to call.
    public virtual void __n8f11b05da785e43e713d0377()
    {
        _controlsLocked = false;
        _countersStopped = false;
        SetFriendButtonVisible(!_isPvP);
        _controller.ResetControls();
    }

    // Runs every frame of the level.
    public virtual void __ndbc1b4c900ffe48d575b5da5()
    {
        if (!_controlsLocked)
        {
            _controller.ResetControls();
        }
        // The pause button (a tap or Escape) pauses a running level only.
        if (MonoBasicLevel.levelManager.IsRunningState())
        {
            _pauseButton.ProcessInput();
        }
        if (_clockRunning)
        {
            _clockTime = _clockTime + (_clockCountsDown ? -Time.deltaTime : Time.deltaTime);
            if (_clockTime < 0)
            {
                _clockTime = 0;
            }
            TextClockPassedTime();
        }
        if (_tipsTimeLeft > 0)
        {
            _tipsTimeLeft = _tipsTimeLeft - Time.deltaTime;
            Transform tips = _uiView.transform.Find("TipsText");
            if (_tipsTimeLeft <= 0 && tips != null)
            {
                tips.gameObject.SetActive(false);
            }
        }
        for (int index = _flyTexts.Count - 1; index >= 0; index--)
        {
            _flyTextTimes[index] = _flyTextTimes[index] - Time.deltaTime;
            if (_flyTexts[index] == null || _flyTextTimes[index] <= 0)
            {
                if (_flyTexts[index] != null)
                {
                    UnityEngine.Object.Destroy(_flyTexts[index]);
                }
                _flyTexts.RemoveAt(index);
                _flyTextTimes.RemoveAt(index);
            }
            else
            {
                _flyTexts[index].transform.position = _flyTexts[index].transform.position + new Vector3(0, FlyTextRiseSpeed * Time.deltaTime, 0);
            }
        }
    }

    public virtual SimpleController __nd26b715881de3752c4e857a1()
    {
        return _controller;
    }

    // The combo and kill counters of the HUD.
    public virtual InLevelUIManagerV3 __n4a095b18e3bbcbddb68389e0()
    {
        return this;
    }

    // The counters keep the values they had when the level ended.
    public virtual void __n36a9e7f1c95b82ffb99743e0()
    {
        _finalCombo = LevelGeneralLogicV2.GetComboCount();
        _finalKills = MonoBasicLevel.levelManager.GetLevelScorer().GetTotalKilledNum();
        _countersStopped = true;
    }

    public virtual int __n084fed08b978af4d7d196a74()
    {
        return _countersStopped ? _finalCombo : LevelGeneralLogicV2.GetComboCount();
    }

    public virtual int __nef6cbd2161eaea7943ce8693()
    {
        return _countersStopped ? _finalKills : MonoBasicLevel.levelManager.GetLevelScorer().GetTotalKilledNum();
    }

    // Hides the HUD behind the end dialogs.
    public virtual void __ndf5a59a3fc11519aaa5e9566()
    {
        _uiView.SetActive(false);
    }

    // Locks the controls while a blocking dialog is shown.
    public virtual void __na12871fee210fb8619291eae()
    {
        _controlsLocked = true;
    }

    public virtual bool IsEnabled()
    {
        return _uiView.activeSelf;
    }

    public virtual void SetFriendButtonVisible(bool visible)
    {
        Transform friendButton = _uiView.transform.Find("FriendButton");
        if (friendButton != null)
        {
            friendButton.gameObject.SetActive(visible);
        }
    }

    public virtual InLevelFriendButton GetFriendButton()
    {
        return _friendButton;
    }

    public virtual void ShowTextTips(string text, bool fadeOut)
    {
        Transform tips = _uiView.transform.Find("TipsText");
        if (tips != null)
        {
            ((UILabel)tips.GetComponent(typeof(UILabel))).text = text;
            tips.gameObject.SetActive(true);
        }
        // A fading tip goes away by itself; another tip stays until the next one replaces it.
        _tipsTimeLeft = fadeOut ? FlyTextLifetime * 2 : 0;
    }

    public virtual void StartClock(bool countDown)
    {
        _clockRunning = true;
        _clockCountsDown = countDown;
    }

    public virtual void SetClockTime(float time)
    {
        _clockTime = time;
    }

    // Shows the clock as minutes and seconds, e.g. 125 seconds as 2:05.
    public virtual void TextClockPassedTime()
    {
        Transform clock = _uiView.transform.Find("ClockText");
        if (clock != null)
        {
            int seconds = (int)_clockTime;
            ((UILabel)clock.GetComponent(typeof(UILabel))).text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        }
    }

    // A number rising from a unit: hits lean to the side they came from.
    public virtual GameObject ShowNumber(int type, int value, Vector3 position, bool toLeft)
    {
        GameObject flyText = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(InLevelUIData.HeadTextPath));
        flyText.transform.position = position + new Vector3(toLeft ? -FlyTextSideShift : FlyTextSideShift, 0, 0);
        UILabel label = (UILabel)flyText.GetComponentInChildren(typeof(UILabel));
        if (label != null)
        {
            label.text = value.ToString();
            label.color = FlyTextColors[Mathf.Clamp(type, 0, FlyTextColors.Length - 1)];
        }
        _flyTexts.Add(flyText);
        _flyTextTimes.Add(FlyTextLifetime);
        return flyText;
    }

    public virtual GameObject ShowHpGain(int value, Vector3 position)
    {
        return ShowNumber(2, value, position, false);
    }

    public virtual GameObject ShowDodge(Vector3 position)
    {
        GameObject flyText = ShowNumber(3, 0, position, false);
        UILabel label = (UILabel)flyText.GetComponentInChildren(typeof(UILabel));
        if (label != null)
        {
            label.text = "MISS";
        }
        return flyText;
    }

    // Points the player at a pickup for a moment.
    public virtual void ShowHelperAt(Vector3 position)
    {
        GameObject helper = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("InLevelUI_V3/Helper"));
        helper.transform.position = position;
        _flyTexts.Add(helper);
        _flyTextTimes.Add(FlyTextLifetime * 3);
    }
}
