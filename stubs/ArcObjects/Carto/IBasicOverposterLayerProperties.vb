' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBasicOverposterLayerProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("8c89302c-dd08-6858-54d9-490b8dc3f184"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBasicOverposterLayerProperties
        Property LineLabelPosition As ILineLabelPosition
        Property PointPlacementPriorities As IPointPlacementPriorities
    End Interface
End Namespace
