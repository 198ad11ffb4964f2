' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.ISpatialFilter.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' SearchOrder and FilterOwnsGeometry.
    ''' </summary>
    <ComImport, Guid("71c3cc24-09e0-720b-6d2b-336a3d4c4ed3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialFilter
        Inherits IQueryFilter
        Property Geometry As IGeometry
        Property GeometryField As String
        Property SpatialRel As esriSpatialRelEnum
        Property SpatialRelDescription As String
    End Interface
End Namespace
