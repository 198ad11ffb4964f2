' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureLayer2.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("7182a163-182b-abc0-2ec0-2500f7707bc0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureLayer2
        Inherits IFeatureLayer
        Property DisplayField As String
        ReadOnly Property ShapeType As esriGeometryType
    End Interface
End Namespace
