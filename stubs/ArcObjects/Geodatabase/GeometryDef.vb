' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.GeometryDef.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("476d29eb-026e-e862-5c37-8c8257d14a3a"), CoClass(GetType(GeometryDefClass))>
    Public Interface GeometryDef
        Inherits IGeometryDef
    End Interface
End Namespace
