using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Список имён объектов, имеющий ссылку на родительскую группу
  /// </summary>
  public interface IFOGGroupObjectNamesList : IEnumerable<IFOGObjectName>
  {
		/// <summary>
		/// Adding a list appends all of its names.
		/// </summary>
		void Add(IFOGObjectName name);
		void Add(IFOGGroupObjectNamesList namesList);
    void Remove(IFOGObjectName name);
	
		/// <summary>
		/// Looks a name up by OID; Get(string) looks it up by the ID attribute.
		/// </summary>
		IFOGObjectName Get(int oid);
		IFOGObjectName Get(string id);

		void Clear();
  
		/// <summary>
		/// Group that all names in the list belong to.
		/// </summary>
		IFogObjectGroup ListGroup { get; set; }
    bool Contains(IFOGObjectName name);
    IFOGObjectName this[int index] { get; set; }
    int Count { get; }
    /// <summary>
    /// Наличие в списке минимально необходимого объёма информации об объекте. Выбранные поля: ObjetID,
    /// Group (с валидным именем группы)
    /// </summary>
    bool IsWellDescribed { get; }

		/// <summary>
    /// Заполнить поля имён, если они не заполнены
    /// </summary>
    /// <param name="completeOID"></param>
    /// <param name="completeID"></param>
    void CompleteNames(bool completeOID, bool completeID);

		/// <summary>
		/// Builds an SQL where clause over the names: by OID where known, else by ID.
		/// </summary>
		string MakeWhereClauseForObjectNames();
	}
}
