' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISegment.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("ee64f3f4-f38d-42bc-936a-854d2e2b7a45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISegment
        Inherits ICurve
        Sub SplitAtDistance(distances As Double, asRatio As Boolean, <Out> ByRef fromSegment As ISegment, <Out> ByRef toSegment As ISegment)
    End Interface
End Namespace
