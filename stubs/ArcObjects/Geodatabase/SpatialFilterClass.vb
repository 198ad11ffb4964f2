' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.SpatialFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class SpatialFilterClass
        Inherits QueryFilterBase
        Implements ISpatialFilter, IQueryFilter

        Public Property Geometry As IGeometry Implements ISpatialFilter.Geometry
        Public Property GeometryField As String Implements ISpatialFilter.GeometryField
        Public Property SpatialRel As esriSpatialRelEnum Implements ISpatialFilter.SpatialRel
        Public Property SpatialRelDescription As String Implements ISpatialFilter.SpatialRelDescription
    End Class
End Namespace
