/*
 * Keeps an int together with its value XORed with a per-process random salt, so a stored value
 * altered without going through the setter fails the check. SetCheck swaps in either a comparing
 * action or an empty one, and the checked getter runs it on each read. Checking is off after
 * static construction.
 */
using System;

public class SafeInt 
{
	const string BAD_OP_CALL_MSG = "shouldn't call SafeInt.operator==/!=, should use 'safeInt.value ==/!= rhs' instead";

	static int INT_SALT;
	static Action<SafeInt> checkAction;
	
	int val;
	int hashed;
	
	public SafeInt(int initial)
	{
		value = initial;
	}

	public SafeInt(int initial, float cd)
	{
		value = initial;
	}
	
	public SafeInt(int initial, int method, float cd)
	{
		value = initial;
	}
	
	static SafeInt()
	{
		INT_SALT = new System.Random().Next();
		SetCheck(false);
	}
	
	public static void SetCheck(bool on)
	{
		if (on)
		{
			// Once installed, the comparison runs on every read of value, including those made by
			// GetHashCode.
			checkAction = ((SafeInt si) =>
			{
				si.CheckData();
			});
		}
		else
		{
			checkAction = ((SafeInt si) =>
			{
			});
		}
	}
	
	void CheckData()
	{
		// For example, with salt 5, setting 12 stores hashed 12^5 = 9; if val later becomes 13
		// directly, 13^5 = 8, which is not 9, so the read throws.
		if ((val ^ INT_SALT) != hashed)
		{
			throw new Exception(MoleExceptions.CHEATING_DATA_EXCEPTION);
		}
	}

	public int valueWithoutCheck
	{
		get
		{
			return val;
		}
	}

	public int value
	{
		get
		{
			checkAction(this);
			return val;
		}
		set
		{
			// Both fields are written from the same incoming number, so a read straight after a
			// set always passes.
			hashed = value ^ INT_SALT;
			val = value;
		}
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		SafeInt si = obj as SafeInt;

		if ((object)si == null)
		{
			return false;
		}

		// Equal salted values mean equal ints, since XOR with one shared salt maps distinct ints
		// to distinct results.
		return si.hashed == hashed;
	}

	public override string ToString()
	{
		return val.ToString();
	}
	
	
	/// <summary>
	/// All six equality operators throw; compare value instead, or cast to object for null checks.
	/// </summary>
	public static bool operator==(SafeInt lhs, object rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}		
	
	public static bool operator==(object lhs, SafeInt rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}
	
	public static bool operator==(SafeInt lhs, SafeInt rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(SafeInt lhs, object rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(object lhs, SafeInt rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(SafeInt lhs, SafeInt rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}
}
