/*
 * Moves GameObjects toward destinations over set durations with a cubic ease-out. Each entry is
 * spread across six parallel lists that share one index. AddGoods appends an entry; UpdateGoods
 * advances every entry each frame and removes the finished ones after applying their type.
 */
using System;

[System.Serializable]
public class Porter
	{
		public Porter()
		{
			_goods = new System.Collections.Generic.List<UnityEngine.GameObject>();
			_durations = new System.Collections.Generic.List<float>();
			_pastTimes = new System.Collections.Generic.List<float>();
			_starts = new System.Collections.Generic.List<UnityEngine.Vector3>();
			_destinations = new System.Collections.Generic.List<UnityEngine.Vector3>();
			_types = new System.Collections.Generic.List<int>();
		}

		private System.Collections.Generic.List<UnityEngine.GameObject> _goods;

		private System.Collections.Generic.List<float> _durations;

		private System.Collections.Generic.List<float> _pastTimes;

		private System.Collections.Generic.List<UnityEngine.Vector3> _starts;

		private System.Collections.Generic.List<UnityEngine.Vector3> _destinations;

		private System.Collections.Generic.List<int> _types;

		[System.NonSerialized]
		public static int ArriveType;

		[System.NonSerialized]
		public static int DestroyType = 1;

		public virtual  void AddGoods(UnityEngine.GameObject good,float duration,UnityEngine.Vector3 destination,int type)
		{
			_goods.Add(good);
			_durations.Add(duration);
			_pastTimes.Add((float)0);
			// The start point is the object's position at the moment it is added.
			_starts.Add(good.transform.position);
			_destinations.Add(destination);
			_types.Add(type);
		}

		public virtual  void UpdateGoods()
		{
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			int num = default(int);
			num = 0;
			while (num < _goods.Count)
			{
				_pastTimes[num] = _pastTimes[num] + UnityEngine.Time.deltaTime;
				// This is a cubic ease-out: p = t/d - 1 and the progress is p³ + 1. At t = d/2, p
				// = -0.5, giving 0.875 of the way.
				float num2 = _pastTimes[num] / _durations[num] - 1;
				UnityEngine.Vector3 vector = (num2 * num2 * num2 + 1) * (_destinations[num] - _starts[num]) + _starts[num];
				UnityEngine.Vector3 from = _destinations[num] - _starts[num];
				UnityEngine.Vector3 to = vector - _destinations[num];
				if ((_pastTimes[num] >= _durations[num]) || !(UnityEngine.Vector3.Angle(from, to) >= 0))
				{
					list.Add(num);
				}
				else
				{
					_goods[num].transform.position = vector;
				}
				num++;
			}
			// Removing from the highest index down keeps the earlier stored indices valid.
			num = list.Count - 1;
			while (num >= 0)
			{
				ApplyGoodsType(list[num]);
				_goods.RemoveAt(list[num]);
				_durations.RemoveAt(list[num]);
				_pastTimes.RemoveAt(list[num]);
				_starts.RemoveAt(list[num]);
				_destinations.RemoveAt(list[num]);
				_types.RemoveAt(list[num]);
				num--;
			}
		}

		/// <summary>
		/// Applies every entry's type without clearing the lists, so HasGoods still reports the
		/// entries afterwards.
		/// </summary>
		public virtual  void FinishAllGoods()
		{
			for (int i = 0; i < _goods.Count; i++)
			{
				ApplyGoodsType(i);
			}
		}

		public virtual  void ApplyGoodsType(int i)
		{
			if (_types[i] == DestroyType)
			{
				UnityEngine.Object.Destroy(_goods[i]);
			}
			else if (_types[i] == ArriveType)
			{
				_goods[i].transform.position = _destinations[i];
			}
		}

		public virtual  bool HasGoods()
		{
			return _goods.Count > 0;
		}
	}
