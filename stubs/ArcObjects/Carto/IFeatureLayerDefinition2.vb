' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureLayerDefinition2.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("d6f86886-279f-a2d0-f3a9-06538ff9a736"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureLayerDefinition2
        Inherits IFeatureLayerDefinition
    End Interface
End Namespace
