using System.Collections.Generic;
using System.Linq;
using System;

namespace FOG.Interfaces
{
	/// <summary>
	/// Контейнер объектов, объединённых в группы. Группы имеют заголовки
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IFOGNamedListsContainer<T> : IEnumerable<IGrouping<string, T>>
	{
		/// <summary>
		/// Adds a list with the given title.
		/// </summary>
		void AddNewList(string title, params T[] list);

		int Count { get; }

		/// <summary>
		/// Setting it raises CurrentIndexChanged.
		/// </summary>
		int CurrentIndex { get; set; }

		event EventHandler CurrentIndexChanged;

		IList<T> SelectedList { get; }

		/// <summary>
		/// First item of the selected list.
		/// </summary>
		T FirstSelectedItem { get; }
	}
}
