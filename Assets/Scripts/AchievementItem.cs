/*
 * Holds one achievement's id, progress, target depth, status, coin rewards and display ids, and
 * reports progress as a clamped ratio.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementItem {

	private int _id;
	
	private int _progress;
	
	private int _depth;
	
	private int _status;
	
	private int _hardCoin;
	
	private int _softCoin;
	
	private int _nameTextID;
	
	private int _despTextID;
	
	private int _iconID;
	
	private int _orderID;

	public AchievementItem(int id, int progress, int depth, int status, int hardCoin, int softCoin, int nameTextID, int despTextID, int iconID, int orderID) {
    	_id = id;
    	_progress= progress;
        _depth = depth ;
        _status = status ;
        _hardCoin= hardCoin;
        _softCoin= softCoin;
        _nameTextID= nameTextID ;
        _despTextID= despTextID;
        _iconID= iconID ;
        _orderID = orderID;
    }
	
	/// <summary>
	/// Progress is capped at depth before dividing, and `* 1f` forces float division. With progress
	/// 3 and depth 4 the result is 0.75; with progress 7 and depth 5 it is 1.0. A depth of 0
	/// returns 0 instead of dividing by zero.
	/// </summary>
	public virtual float GetProgressRatio()
	{
		if (_depth == 0) return 0;else return Mathf.Min( _progress , _depth) * 1f / _depth ;
	}
	
	public virtual int GetId() {return _id;	}
	
	public virtual int GetHardCoin() {return _hardCoin;}

	public virtual int GetSoftCoin() {return _softCoin;}
	
	public virtual int GetNameTextId() {return _nameTextID;	}
	
	public virtual int GetDespTextId() {return _despTextID;	}
	
	public virtual int GetIconId() {return _iconID;	}

	public virtual void SetProgress(int i){_progress = i;}
	
	/// <summary>
	/// Caps progress at depth, as GetProgressRatio does. Negative progress is passed through
	/// unchanged.
	/// </summary>
	public virtual int GetClampedProgress() {return Mathf.Min( _progress , _depth );}
	
	public virtual int GetDepth() {return _depth;}
	
	public virtual void SetStatus(int i)	{_status = i;	}
	
	public virtual int GetStatus() {	return _status;	}
	
	public virtual int GetOrderId() {	return _orderID;	}
}
