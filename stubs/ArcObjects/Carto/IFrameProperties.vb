' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFrameProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("bdb176d9-d5a0-701c-61a6-82512beb7341"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFrameProperties
        Property Background As IBackground
        Property Border As IBorder
        Property Shadow As IShadow
    End Interface
End Namespace
