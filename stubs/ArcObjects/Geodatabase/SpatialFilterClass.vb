' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.SpatialFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class SpatialFilterClass
        Implements SpatialFilter, ISpatialFilter, IQueryFilter

        Public Property WhereClause As String Implements IQueryFilter.WhereClause
        Public Property SubFields As String Implements IQueryFilter.SubFields
        Public Sub AddField(subField As String) Implements IQueryFilter.AddField
        End Sub
    End Class
End Namespace
