' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IEnumGeometryBind.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("45a62607-86fc-a33b-3e3d-68df491b43a0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IEnumGeometryBind
        Sub BindGeometrySource(outputSpatialReferenceFilter As IQueryFilter, source As Object)
    End Interface
End Namespace
