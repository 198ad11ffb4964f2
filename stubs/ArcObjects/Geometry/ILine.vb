' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ILine.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("9b9b8d00-023b-7b5b-63b6-eb503eee14a1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILine
        Inherits ISegment
        Sub PutCoords(fromPoint As IPoint, toPoint As IPoint)
        ReadOnly Property Angle As Double
    End Interface
End Namespace
