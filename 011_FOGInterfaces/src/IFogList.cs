using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Interface for all lists (string, objects) in FOG
	/// </summary>
	public interface IFogList<T> : IEnumerable<T>
	{
		void Add(T item);
		
		void Insert(int position, T item);
		
		void Remove(T item);
		
		/// <summary>
		/// Raises AllItemsRemoved rather than one ItemRemoved per item.
		/// </summary>
		void RemoveAll();

    T this[int index] { get; }

		void Clear();

		event EventHandler ItemRemoved;

		event EventHandler AllItemsRemoved;

    event EventHandler ItemChanged;
	}
}
