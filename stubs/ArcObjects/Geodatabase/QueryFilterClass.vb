' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.QueryFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class QueryFilterClass
        Implements QueryFilter, IQueryFilter

        Public Property WhereClause As String Implements IQueryFilter.WhereClause
        Public Property SubFields As String Implements IQueryFilter.SubFields
        Public Sub AddField(subField As String) Implements IQueryFilter.AddField
        End Sub
    End Class
End Namespace
