/*
 * Declares one database element seen under three names (internal, database and layer). It carries
 * its ArcGIS table, an optional feature class and feature layer, fields, row and feature counts,
 * and its spatial reference. Row values are read and written by internal field name on ArcGIS row
 * buffers. The generic getters are split by constraint: nullable results for structs and direct
 * results for classes. New rows come from an OID, empty, or filled with defaults, and the owning
 * database context is exposed.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogDataLayerSet
    {
        string InternalName { get; }

        string DBName { get; }

        string LayerName { get; }

        GeometryType GeometryType { get; }

        ITable ESRITable { get; }

        int RowCount { get; }

        IDbSetFields Fields { get; }

        bool IsFeatureClass { get; }

        IFeatureClass ESRIFeatureClass { get; }

        int FeatureCount { get; }

        bool IsEmpty { get; }

        ISpatialReference ESRISpatialReference { get; }

        void SetRowValue(IRowBuffer rowBuffer, string internalFieldName, object value);

        object GetRowValue(IRowBuffer rowBuffer, string internalFieldName);

        T? GetNullableRowValue<T>(ESRI.ArcGIS.Geodatabase.IRowBuffer rowBuffer, string internalFieldName) where T : struct;

        T GetRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : class;

        IFogRow CreateRow(int oid);
        IFogRow CreateNewRow();
        IFogRow CreateNewRowInitializedWithDefaults();

        IGeometryDef EsriGeometryDefinition { get; }

        IFeatureLayer ESRIFeatureLayer { get; }

        bool IsFeatureLayer { get; }

        IFogDbContext DbContext { get; }
    }
}
