using System.Collections.Generic;
using System.Linq;
using System;

namespace FOG.Interfaces
{
	/// <summary>
	/// Контейнер объектов, объединённых в группы. Группы имеют заголовки
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IFOGNamedGroupsContainer<T> : IEnumerable<IGrouping<string, T>>
	{
		/// <summary>
		/// Adds a group with the given title and items.
		/// </summary>
		void Add(string title, params T[] list);

		int Count { get; }

		IGrouping<string, T> SelectedGroup { get; }

		/// <summary>
		/// Setting it changes SelectedGroup and raises SelectionChanged.
		/// </summary>
		int SelectedGroupIndex { get; set; }

		T SelectedItem { get; set; }

		IEnumerable<T> SelectedGroupContent { get; }

		/// <summary>
		/// Throws on an empty group; use FirstOrDefaultItemInSelectedGroup when that is possible.
		/// </summary>
		T FirstItemInSelectedGroup { get; }

		/// <summary>
		/// Возвращает первый элемент выбранной группы. Если без возврата
		/// значения по умолчанию не обойтись, то возвращает default не
		/// прибегая к вызову исключительной ситуации
		/// </summary>
		T FirstOrDefaultItemInSelectedGroup { get; }

		/// <summary>
		/// Raised when the selected group or item changes.
		/// </summary>
		event EventHandler SelectionChanged;
	}
}
