' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.QueryFilter.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("6b11020f-1204-40c7-ab77-16a6ca49ff01"), CoClass(GetType(QueryFilterClass))>
    Public Interface QueryFilter
        Inherits IQueryFilter
    End Interface
End Namespace
