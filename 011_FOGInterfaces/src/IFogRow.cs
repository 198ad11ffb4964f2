/*
 * Declares the full row contract: value access by position or by field name, typed reads, OID and
 * shape, a row status, copying to and from geodatabase row buffers and other rows, cloning, and a
 * value-changed event. Because it also extends IFogRowProvider, a row can be used wherever a
 * provider is expected.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// Represents a generic row.
    /// </summary>
    public interface IFogRow : IDistinguishable, IFogRowProvider
    {
        IFogDataLayerSet Element { get; }

        object GetValue(int index);
        /// <summary>
        /// The struct constraint lets value-type fields come back as Nullable&lt;T&gt;, so the
        /// result can be null; reference types use GetRowValue.
        /// </summary>
        Nullable<T> GetNullableRowValue<T>(string internalFieldName) where T : struct;
        T GetRowValue<T>(string internalFieldName) where T: class;

        object this[int index] { get; set; }
        object this[string fogFieldName] { get; set; }

        int OID { get; }
        void OnNewRowInserted(int oid);

        IGeometry Shape { get; set; }
        FogRowStatuses RowStatus { get; set; }

        void FromRowBuffer(IRowBuffer rowBuffer);
        void FromRowBufferWithoutGeometry(IRowBuffer rowBuffer);
        void ToRowBuffer(IRowBuffer rowBuffer);

        void FromFogRow(IFogRow row);

        void UpdateValuesByOtherFogRow(IFogRow row);
        IFogRow Clone();

        event OnRowValueChanged RowValueChanged;

        IDisposable CreateInternalUpdateSession();

        /// <summary>
        /// A copy of the row's values that is not yet stored (no OID).
        /// </summary>
        IFogRow CloneWithoutOid();
    }
}
