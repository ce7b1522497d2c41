/*
 * Keeps a float together with a salted copy of its hash, so a stored value changed without going
 * through the setter can be detected. The setter updates both fields together. The checked getter
 * runs whichever action SetCheck last installed: one compares the two and throws on mismatch, the
 * other does nothing. Checking starts off, and the salt is drawn once from a random generator.
 */
using System;

public class SafeFloat
{
	const string BAD_OP_CALL_MSG = "shouldn't call SafeFloat.operator==/operator!=, should use 'safeFloat.value ==/!= rhs' instead";

	/// <summary>
	/// Shared by every instance and drawn once in the static constructor.
	/// </summary>
	static int FLOAT_SALT;
	static Action<SafeFloat> checkAction;
	
	float val;
	int hashed;
	
	public SafeFloat(float initial)
	{
		value = initial;
	}

	public SafeFloat(float initial, float cd)
	{
		value = initial;
	}
	
	public SafeFloat(float initial, int method , float cd)
	{
		value = initial;
	}
	
	static SafeFloat()
	{
		FLOAT_SALT = new System.Random().Next();
		SetCheck(false);
	}
	
	public static void SetCheck(bool on)
	{
		if (on)
		{
			// The installed action runs on every read of value; the empty one lets reads skip the
			// comparison.
			checkAction = ((SafeFloat si) =>
			{
				si.CheckData();
			});
		}
		else
		{
			checkAction = ((SafeFloat si) =>
			{
			});
		}
	}
	
	void CheckData()
	{
		// For example, with salt S, setting 2.5f stores hashed = hash(2.5f) ^ S; if val is then
		// changed directly, the recomputed value no longer matches and the read throws.
		if ((val.GetHashCode() ^ FLOAT_SALT) != hashed)
		{
			throw new Exception(MoleExceptions.CHEATING_DATA_EXCEPTION);
		}
	}

	public float valueWithoutCheck
	{
		get
		{
			return val;
		}
	}

	public float value
	{
		get
		{
			checkAction(this);
			return val;
		}
		set
		{
			hashed = value.GetHashCode () ^ FLOAT_SALT;
			val = value;
		}
	}

	public override int GetHashCode()
	{
		// Reads through value, so the check runs here whenever it is on.
		return value.GetHashCode();
	}
	
	public override bool Equals(object obj)
	{
		SafeFloat si = obj as SafeFloat;
		
		if ((object)si == null)
		{
			return false;
		}
		
		// Compares salted hashes rather than raw floats; because the salt is shared, equal stored
		// floats compare equal.
		return si.hashed == this.hashed;
	}
	
	public override string ToString()
	{
		return val.ToString();
	}

	/// <summary>
	/// Every ==/!= overload throws, including null tests; compare value instead, or cast to object
	/// as Equals does.
	/// </summary>
	public static bool operator==(SafeFloat lhs, object rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}	
	
	public static bool operator==(object lhs, SafeFloat rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}
	
	public static bool operator==(SafeFloat lhs, SafeFloat rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(SafeFloat lhs, object rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(object lhs, SafeFloat rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}

	public static bool operator!=(SafeFloat lhs, SafeFloat rhs)
	{
		throw new Exception(BAD_OP_CALL_MSG);
	}
}
