' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElementProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("4f2c479c-908c-d320-2e1d-05b800e9160d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElementProperties
        Property AutoTransform As Boolean
        Property CustomProperty As Object
        Property Name As String
        Property Type As String
    End Interface
End Namespace
