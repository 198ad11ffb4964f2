' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IAnnotateLayerPropertiesCollection2.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("61946f8f-608f-e97b-c445-33d7bb72c1eb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAnnotateLayerPropertiesCollection2
        Inherits IAnnotateLayerPropertiesCollection
        Sub QueryItem(Index As Integer, <Out> ByRef item As IAnnotateLayerProperties, <Out> ByRef ID As Integer)
    End Interface
End Namespace
