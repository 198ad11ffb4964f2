' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IClassBreaksUIProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("95601020-0a6e-cd3b-fd0e-b0c2c2a330d5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassBreaksUIProperties
        Property ColorRamp As String
        Property LowBreak(Index As Integer) As Double
    End Interface
End Namespace
