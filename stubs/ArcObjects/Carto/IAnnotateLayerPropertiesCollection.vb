' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IAnnotateLayerPropertiesCollection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("429e2ae4-19b2-c8cb-c5fa-bc2876b06b26"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAnnotateLayerPropertiesCollection
        Sub Add(item As IAnnotateLayerProperties)
        Sub Clear()
        ReadOnly Property Count As Integer
    End Interface
End Namespace
