' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBorder.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("e77c0645-131e-afa5-59a0-15da0b904681"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBorder
        Property Name As String
        Property Gap As Double
    End Interface
End Namespace
