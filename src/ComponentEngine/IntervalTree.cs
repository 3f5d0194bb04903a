using System;
using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// A closed span [Start, End]: [1,3] and [3,5] share the point 3.
	/// </summary>
	public struct Interval<T> where T : IComparable<T>
	{
		public T Start;
		public T End;

		public Interval(T start, T end)
		{
			Start = start;
			End = end;
		}
	}

	/// <summary>
	/// Values stored under spans, kept ordered by start (equal starts in insertion order), so a query
	/// stops at the first span starting after the query's end. The same span may hold several values.
	/// </summary>
	public class IntervalTree<TKey, TValue> where TKey : IComparable<TKey>
	{
		private List<KeyValuePair<Interval<TKey>, TValue>> items = new List<KeyValuePair<Interval<TKey>, TValue>>();

		public int Count { get { return items.Count; } }

		public void Add(TKey start, TKey end, TValue value)
		{
			int lo = 0, hi = items.Count;
			while (lo < hi)
			{
				int mid = (lo + hi) / 2;
				if (items[mid].Key.Start.CompareTo(start) <= 0)
					lo = mid + 1;
				else
					hi = mid;
			}
			items.Insert(lo, new KeyValuePair<Interval<TKey>, TValue>(new Interval<TKey>(start, end), value));
		}

		/// <summary>
		/// Every entry sharing a point with the span, ordered by start; a new list each call.
		/// </summary>
		public List<KeyValuePair<Interval<TKey>, TValue>> GetIntervalsOverlappingWith(Interval<TKey> interval)
		{
			var result = new List<KeyValuePair<Interval<TKey>, TValue>>();
			foreach (var kv in items)
			{
				if (kv.Key.Start.CompareTo(interval.End) > 0)
					break;
				if (kv.Key.End.CompareTo(interval.Start) >= 0)
					result.Add(kv);
			}
			return result;
		}

		/// <summary>
		/// Removes the first entry whose span equals the given one exactly.
		/// </summary>
		public bool Delete(Interval<TKey> interval)
		{
			int i = items.FindIndex(kv => Same(kv.Key, interval));
			if (i < 0)
				return false;
			items.RemoveAt(i);
			return true;
		}

		/// <summary>
		/// Removes the entry holding this value under exactly this span.
		/// </summary>
		public bool Delete(Interval<TKey> interval, TValue value)
		{
			int i = items.FindIndex(kv => Same(kv.Key, interval) && EqualityComparer<TValue>.Default.Equals(kv.Value, value));
			if (i < 0)
				return false;
			items.RemoveAt(i);
			return true;
		}

		private static bool Same(Interval<TKey> a, Interval<TKey> b)
		{
			return a.Start.CompareTo(b.Start) == 0 && a.End.CompareTo(b.End) == 0;
		}
	}
}
