' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPolycurve.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("c75f3d2e-ed10-eaff-33e8-7d9bd76090ae"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPolycurve
        Inherits ICurve
        Sub Generalize(maxAllowableOffset As Double)
        Sub Densify(maxSegmentLength As Double, maxDeviation As Double)
        Sub SplitAtPoint(splitPoint As IPoint, projectOnto As Boolean, createPart As Boolean, <Out> ByRef SplitHappened As Boolean, <Out> ByRef newPartIndex As Integer, <Out> ByRef newSegmentIndex As Integer)
    End Interface
End Namespace
