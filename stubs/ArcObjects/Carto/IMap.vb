' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMap.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("1a34de15-b3d0-2bcd-f73f-51c13953a26a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMap
        Property Name As String
        ReadOnly Property LayerCount As Integer
        ReadOnly Property Layer(Index As Integer) As ILayer
        ReadOnly Property Layers(Optional uid As UID = Nothing, Optional recursive As Boolean = False) As IEnumLayer
        Sub AddLayer(Layer As ILayer)
        Sub DeleteLayer(Layer As ILayer)
        Property SpatialReference As ISpatialReference
        Property MapUnits As esriUnits
        Property DistanceUnits As esriUnits
        Property MapScale As Double
        Property ReferenceScale As Double
        Property SpatialReferenceLocked As Boolean
    End Interface
End Namespace
