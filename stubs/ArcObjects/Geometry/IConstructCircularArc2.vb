' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IConstructCircularArc2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("a0c39092-3807-60ec-cd8d-60fb4146ae38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IConstructCircularArc2
        Sub ConstructCircle(centerPoint As IPoint, radius As Double, isCCW As Boolean)
    End Interface
End Namespace
