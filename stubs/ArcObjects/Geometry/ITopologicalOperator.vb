' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ITopologicalOperator.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("75920396-305b-00aa-6eeb-a0c5348c5780"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITopologicalOperator
        ReadOnly Property Boundary As IGeometry
        Function Buffer(distance As Double) As IGeometry
        Function ConvexHull() As IGeometry
        Sub ConstructUnion(geometries As IEnumGeometry)
        Function Difference(other As IGeometry) As IGeometry
        Function Intersect(other As IGeometry, resultDimension As esriGeometryDimension) As IGeometry
        Function Union(other As IGeometry) As IGeometry
        Sub Simplify()
        Sub Clip(clipperEnvelope As IEnvelope)
        Sub Cut(cutter As IPolyline, <Out> ByRef leftGeom As IGeometry, <Out> ByRef rightGeom As IGeometry)
    End Interface
End Namespace
