' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IDisplayTransformation.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("f3cd8219-9647-88c8-ac2b-49efde401a66"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplayTransformation
        Inherits ITransformation
        Property SpatialReference As ISpatialReference
        Property VisibleBounds As IEnvelope
        ReadOnly Property FittedBounds As IEnvelope
        Property Resolution As Double
        Property Units As esriUnits
        Sub FromMapPoint(mapPoint As IPoint, <Out> ByRef X As Integer, <Out> ByRef Y As Integer)
        Function ToMapPoint(X As Integer, Y As Integer) As IPoint
        Function FromPoints(dist As Double) As Double
    End Interface
End Namespace
