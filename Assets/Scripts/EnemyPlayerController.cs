using System;
using UnityEngine;
using Combat;

/// <summary>
/// The controller of a computer-controlled player: it stands where a SimpleController stands for
/// the local player, with the weapon buttons and the move stick pressed by an
/// EnemyPlayerAIManager instead of by touches. Button states use the SimpleController values:
/// RetryLimitB while down, RetryLimitA for the update after a release, MaxConcurrentDownloads
/// when untouched. The controller updates itself (and runs the AI) on the first query of each
/// frame, unless the level paused it for that frame.
/// </summary>
[Serializable]
public class EnemyPlayerController : IEnemyCounter
{
	/// <summary>
	/// How long a click holds its button down.
	/// </summary>
	[NonSerialized]
	public static float ClickTime = 0.05f;

	private EnemyPlayer _player;
	private EnemyPlayerAIManager _ai;
	private int[] _buttonStates;
	private float[] _pressTimeLeft;
	private bool _isMoving;
	private int _moveAngle;
	private float _moveDistance;
	private int _lastUpdateFrame;
	private int _pausedFrame;

	public EnemyPlayerController(EnemyPlayer player)
	{
		_player = player;
		_buttonStates = new int[] { GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads, GlobalVars.MaxConcurrentDownloads };
		_pressTimeLeft = new float[4];
		_isMoving = false;
		_moveAngle = 0;
		_lastUpdateFrame = -1;
		_pausedFrame = -1;
		_ai = new EnemyPlayerAIManager(this);
	}

	public virtual BasicPlayer GetPlayerState()
	{
		return _player;
	}

	/// <summary>
	/// Holds the controller for this frame: no button times out and the AI does not run.
	/// </summary>
	public virtual void Pause()
	{
		_pausedFrame = Time.frameCount;
	}

	public virtual int GetWeaponState(int button)
	{
		return GetCounter(button);
	}

	public virtual void PlayerClick(int button)
	{
		PlayerClickDown(button, ClickTime);
	}

	public virtual void PlayerClickDown(int button, float holdTime)
	{
		_buttonStates[button] = GlobalVars.RetryLimitB;
		_pressTimeLeft[button] = holdTime;
	}

	/// <summary>
	/// Releases every button that is down.
	/// </summary>
	public virtual void PlayerClickUp()
	{
		for (int i = 1; i < _buttonStates.Length; i++)
		{
			if (_buttonStates[i] == GlobalVars.RetryLimitB)
			{
				_buttonStates[i] = GlobalVars.RetryLimitA;
				_pressTimeLeft[i] = 0;
			}
		}
	}

	/// <summary>
	/// Moves toward the direction (x, z); a zero direction stops.
	/// </summary>
	public virtual void PlayerMove(float x, float z)
	{
		_moveDistance = Mathf.Sqrt(x * x + z * z);
		_isMoving = _moveDistance > 0;
		if (_isMoving) _moveAngle = (int)(Mathf.Atan2(z, x) * Mathf.Rad2Deg);
	}

	public virtual int GetCounter(int button)
	{
		Refresh();
		if (button < 1 || button >= _buttonStates.Length)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return _buttonStates[button];
	}

	public virtual int GetEnemyCount()
	{
		Refresh();
		return _moveAngle;
	}

	public virtual bool IsEnemyNear()
	{
		Refresh();
		return _isMoving;
	}

	public virtual float GetEnemyDistance()
	{
		Refresh();
		return _moveDistance;
	}

	private void Refresh()
	{
		if (_lastUpdateFrame == Time.frameCount) return;
		_lastUpdateFrame = Time.frameCount;
		if (_pausedFrame == Time.frameCount) return;
		for (int i = 1; i < _buttonStates.Length; i++)
		{
			// A release shows for one update, then the button is untouched again.
			if (_buttonStates[i] == GlobalVars.RetryLimitA) _buttonStates[i] = GlobalVars.MaxConcurrentDownloads;
			else if (_buttonStates[i] == GlobalVars.RetryLimitB)
			{
				_pressTimeLeft[i] -= Time.deltaTime;
				if (_pressTimeLeft[i] <= 0) _buttonStates[i] = GlobalVars.RetryLimitA;
			}
		}
		if (!_player.IsDead2()) _ai.UpdateAI();
	}
}
