' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGeoFeatureLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5be673fa-91d5-b12e-a276-5a8480df91f7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoFeatureLayer
        Inherits IFeatureLayer
        Property Renderer As IFeatureRenderer
    End Interface
End Namespace
