' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IPolygon4.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("7d601294-f933-731a-709e-b8c6d2a11ce1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPolygon4
        Inherits IPolygon
        ReadOnly Property ExteriorRingBag As IGeometryBag
        ReadOnly Property InteriorRingBag(exteriorRing As IRing) As IGeometryBag
        ReadOnly Property InteriorRingCount(exteriorRing As IRing) As Integer
        Function FindExteriorRing(interiorRing As IRing) As IRing
        Sub SimplifyEx(allowRingsWithHoles As Boolean, removeIntersections As Boolean, allowMultipleParts As Boolean)
    End Interface
End Namespace
