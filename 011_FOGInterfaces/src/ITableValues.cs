/*
 * Editable table of special points. Points are created, added, inserted, removed and read by
 * index, and CreateBatchInserter returns a disposable inserter for adding many points.
 * ITableValues<T> narrows the point type to T by hiding CreateNewValue, GetValue and the indexer
 * with new members, while the base versions stay reachable through ITableValues.
 */
using System;

namespace FOG.Interfaces
{
    public interface ITableValues : IAbstractTableValues
    {
        IFogSpecialTablePoint CreateNewValue();
        void AddValue(IFogSpecialTablePoint value);
        void RemoveValue(int index);
        void InsertValue(int index, IFogSpecialTablePoint point);
        IFogSpecialTablePoint GetValue(int index);
        IFogSpecialTablePoint this[int index]
        {
            get;
        }

        ITableValuesBatchInserter CreateBatchInserter();
    }

    public interface ITableValues<T> : ITableValues
        where T : IFogSpecialTablePoint
    {
        new T CreateNewValue();
        void AddValue(T value);
        void InsertValue(int index, T point);
        new T GetValue(int index);
        new T this[int index]
        {
            get;
        }
    }

    public interface ITableValuesBatchInserter : IDisposable
    {
        void Add(IFogSpecialTablePoint value);
    }
}
