' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LabelEngineLayerProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("72dc5485-069a-82d6-ad19-8312df4b1f8a"), CoClass(GetType(LabelEngineLayerPropertiesClass))>
    Public Interface LabelEngineLayerProperties
        Inherits ILabelEngineLayerProperties
    End Interface
End Namespace
