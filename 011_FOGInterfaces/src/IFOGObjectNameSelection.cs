using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Предполагается, что посредством этого объекта будут определяться выборка объектов пакетного операциооного режима.
  /// Каждый объект включает в себя несколько подселекций, состоящих из идентификаторов объекта и идентификатора группы из
  /// числа объектов модели.
  /// </summary>
  public interface IFOGObjectNameSelection
  {
    /// <summary>
    /// Number of names held across all groups.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Добавить объект в выборку
    /// </summary>
    /// <param name="name"></param>
    void Add(IFOGObjectName name);
    
    /// <summary>
    /// Добавить выборку объектов
    /// </summary>
    void Add(ICollection<IFOGObjectName> names);

    /// <summary>
    /// Добавить выборку объектов
    /// </summary>
    /// <param name="names"></param>
    void Add(IFOGGroupObjectNamesList names);

    /// <summary>
    /// Adds all names from another selection.
    /// </summary>
    void Include(IFOGObjectNameSelection otherSelection);
    bool Contains(IFOGObjectName name);
    
		/// <summary>
    /// Все элементы выбранной группы
    /// </summary>
    /// <param name="groupName"></param>
    /// <returns></returns>
    IFOGGroupObjectNamesList GetAllFromGroup(string groupName);
    
		/// <summary>
    /// Поиск объекта в селекции по идентификатор и группа, к которой тот принадлежит
    /// </summary>
    /// <param name="oid"></param>
    /// <param name="groupName"></param>
    /// <returns></returns>
    IFOGObjectName Get(int oid, string groupName);
    
		/// <summary>
    /// Поиск объекта в селекции по атрибуту ID и группа, к которой тот принадлежит
    /// </summary>
    /// <param name="id"></param>
    /// <param name="groupName"></param>
    /// <returns></returns>
    IFOGObjectName Get(string id, string groupName);

    /// <summary>
    /// Names of the groups that hold names in the selection.
    /// </summary>
    IList<string> GroupNames { get; }
		/// <summary>
    /// Очистить выборку
    /// </summary>
		void Clear();
  }
}
