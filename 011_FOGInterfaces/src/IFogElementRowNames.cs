/*
 * Gathers row names for one element, enumerable and indexable with add, contains, count and clear,
 * and turns them into where clauses or an object group names list.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogElementRowNames.
  /// </summary>
  public interface IFogElementRowNames : IEnumerable<IFogRowName>
  {
    IFogElement Element { get; }

    void Add(IFogRowName name);

    void Add(IEnumerable<IFogRowName> names);

    IFogRowName this[int index] { get; }

    bool Contains(IFogRowName name);

    int Count { get; }

    void Clear();

    string MakeWhereClauseForObjectNameIds();

    string MakeWhereClauseForObjectNameOidsOrIds();

    IFOGGroupObjectNamesList ToObjectGroupNames();
  }
}
