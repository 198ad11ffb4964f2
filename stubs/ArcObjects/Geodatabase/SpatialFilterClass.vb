' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.SpatialFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class SpatialFilterClass
        Implements ISpatialFilter, IQueryFilter

        Public Sub New()
            SubFields = "*"
        End Sub

        Public Sub AddField(subField As String) Implements IQueryFilter.AddField
            SubFields = If(String.IsNullOrEmpty(SubFields) OrElse SubFields = "*", subField, SubFields & "," & subField)
        End Sub

        Public Property Geometry As IGeometry Implements ISpatialFilter.Geometry
        Public Property GeometryField As String Implements ISpatialFilter.GeometryField
        Public Property SpatialRel As esriSpatialRelEnum Implements ISpatialFilter.SpatialRel
        Public Property SpatialRelDescription As String Implements ISpatialFilter.SpatialRelDescription
        Public Property WhereClause As String Implements IQueryFilter.WhereClause
        Public Property SubFields As String Implements IQueryFilter.SubFields
    End Class
End Namespace
