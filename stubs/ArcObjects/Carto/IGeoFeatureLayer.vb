' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IGeoFeatureLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5be673fa-91d5-b12e-a276-5a8480df91f7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoFeatureLayer
        Inherits IFeatureLayer
        Inherits IFeatureLayerDefinition
        Property Renderer As IFeatureRenderer
        Property DisplayFeatureClass As IFeatureClass
        Property AnnotationProperties As IAnnotateLayerPropertiesCollection
        Property DisplayAnnotation As Boolean
    End Interface
End Namespace
