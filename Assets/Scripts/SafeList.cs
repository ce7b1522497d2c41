/*
 * Implements IList<T> over two parallel lists, one holding the items and one holding each item's
 * hash XORed with a shared random salt. Every method that adds, replaces, inserts or removes an
 * item updates both lists at the same index. The indexer getter and ToArray recompute the salted
 * hashes and throw on a mismatch, but only while SafeListConfig.checkCheat is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 安全的List
/// </summary>
public class SafeList<T> : IList<T>
{
	static int LIST_SALT;
	
	List<T> values;
	List<int> hashes;

	public SafeList()
	{
		values = new List<T>();
		hashes = new List<int>();
	}

	public SafeList(int length)
	{
		T defValue = default(T);

		// Filled slots for strings hold the empty string rather than null.
		if (typeof(T) == typeof(string))
		{
			defValue = (T)((object)string.Empty);
		}

		values = new List<T>(length);
		hashes = new List<int>(length);

		for (int i = 0; i < length; ++i)
		{
			// Filling through Add gives each default slot its matching hash entry.
			Add(defValue);
		}
	}

	static SafeList()
	{
		LIST_SALT = new Random().Next();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public void Add(T item)
	{
		values.Add(item);
		// Null items hash as 0 before salting, so null can be stored and checked.
		hashes.Add((item == null ? 0 : item.GetHashCode()) ^ LIST_SALT);
	}

	void CheckValueAt(int index)
	{
		// Recomputes the salted hash of the stored item and compares it with the hash recorded
		// when the item was written.
		int checkData = (values[index] == null ? 0 : values[index].GetHashCode()) ^ LIST_SALT;

		if (checkData != hashes[index])
		{
			throw new Exception(MoleExceptions.CHEATING_DATA_EXCEPTION);
		}
	}

	public T this[int index]
	{
		get
		{
			// The flag is read on every access, so it can be switched at run time.
			if (SafeListConfig.checkCheat)
			{
				CheckValueAt(index);
			}

			return values[index];
		}

		set
		{
			values[index] = value;
			hashes[index] = (value == null ? 0 : value.GetHashCode()) ^ LIST_SALT;
		}
	}

	public int Count { get { return values.Count; } }

	public int Length { get { return values.Count; } }
	public int length { get { return values.Count; } }

	public T[] ToArray()
	{
		// Checks every element before copying, throwing on the first mismatch it finds.
		for (int i = 0; i < values.Count; ++i)
		{
			if (SafeListConfig.checkCheat)
			{
				CheckValueAt(i);
			}
		}

		return values.ToArray();
	}

	public void Clear()
	{
		values.Clear();
		hashes.Clear();
	}

	/// <summary>
	/// Goes straight to the items without any hash check.
	/// </summary>
	public int IndexOf(T item)
	{
		return values.IndexOf(item);
	}

	public void Insert(int index, T item)
	{
		values.Insert(index, item);
		hashes.Insert(index, (item == null ? 0 : item.GetHashCode()) ^ LIST_SALT);
	}

	public void RemoveAt(int index)
	{
		// Removing from both lists keeps index i of hashes paired with index i of values.
		values.RemoveAt(index);
		hashes.RemoveAt(index);
	}

	public bool Contains(T item)
	{
		return values.Contains(item);
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		values.CopyTo(array, arrayIndex);
	}

	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	public bool Remove(T item)
	{
		// Removes only the first item that the list's default equality matches.
		int index = values.IndexOf(item);

		if (index < 0)
		{
			return false;
		}

		RemoveAt(index);
		return true;
	}

	public IEnumerator<T> GetEnumerator()
	{
		return values.GetEnumerator();
	}
}
