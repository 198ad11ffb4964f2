' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.IEditLayers.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Only IsEditable; ArcObjects also declares CurrentLayer.
    ''' </summary>
    <ComImport, Guid("34eee9f7-0056-f862-9332-0c893d9017e9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEditLayers
        Function IsEditable(Layer As IFeatureLayer) As Boolean
    End Interface
End Namespace
