' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBoundsProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("51cc08e7-ec46-584f-77db-e0f3b7529ac6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBoundsProperties
        Property FixedAspectRatio As Boolean
        ReadOnly Property FixedSize As Boolean
    End Interface
End Namespace
