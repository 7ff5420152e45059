namespace com.peldenia.PC.Util
{
	using System;
	using NonGeneric = System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// A list kept in ascending order. Equal items are allowed; a new item goes after its equals.
	/// </summary>
	public class SortedCollection<T> : IEnumerable<T> where T : IComparable<T>
	{
		private readonly List<T> _items = new List<T>();

		public void Add(T item)
		{
			int index = _items.Count;
			while (index > 0 && _items[index - 1].CompareTo(item) > 0)
				index--;
			_items.Insert(index, item);
		}

		public bool Remove(T item)
		{
			return _items.Remove(item);
		}

		public void Clear()
		{
			_items.Clear();
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public T this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>
		/// Returns the index of a match, or the complement of the index where the item would go.
		/// The comparer is called with the element first and the item second.
		/// </summary>
		public int BinarySearch(T item, IComparer<T> comparer)
		{
			int low = 0, high = _items.Count - 1;
			while (low <= high)
			{
				int mid = low + (high - low) / 2;
				int order = comparer.Compare(_items[mid], item);
				if (order == 0)
					return mid;
				if (order < 0)
					low = mid + 1;
				else
					high = mid - 1;
			}
			return ~low;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		NonGeneric.IEnumerator NonGeneric.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
