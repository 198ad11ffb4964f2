' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.EnumFeatureGeometry.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("324c2631-7c50-1c9b-2fe4-c64a99c22a85"), CoClass(GetType(EnumFeatureGeometryClass))>
    Public Interface EnumFeatureGeometry
        Inherits IEnumGeometry
    End Interface
End Namespace
