/*
 * Base for building composite row ids: each public CreateRowId makes an empty id through the
 * abstract factory, then lets the subclass fill it from an ESRI row buffer or a FOG row.
 * Subclasses also decide which value indexes form the id, rebuild an id from a previous value, and
 * write an id back into a row.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public abstract class FogElementUniqueRowIdProvider<TRowId> : IFogElementUniqueRowIdProvider<TRowId> where TRowId : IFogUniqueRowId
    {
        public IFogElement Element { get; set; }

        public TRowId CreateRowId(IRowBuffer row)
        {
            TRowId rowId = CreateRowId();
            QueryRowId(row, rowId);
            return rowId;
        }

        public TRowId CreateRowId(IFogRow row)
        {
            TRowId rowId = CreateRowId();
            QueryRowId(row, rowId);
            return rowId;
        }

        public abstract TRowId CreateRowId();

        public abstract TRowId CreateOldRowId(IFogRow row, int valueIndex, object previousValue);

        public abstract void QueryRowId(IRowBuffer row, TRowId rowId);

        public abstract void QueryRowId(IFogRow row, TRowId rowId);

        public abstract bool IsNotIdChanged(int valueIndex);

        public abstract void ApplyId(IFogRow row, TRowId id);
    }
}
