' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.QueryFilterClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class QueryFilterClass
        Implements QueryFilter, IQueryFilter

        Public Sub New()
            SubFields = "*"
        End Sub

        Public Sub AddField(subField As String) Implements IQueryFilter.AddField
            SubFields = If(String.IsNullOrEmpty(SubFields) OrElse SubFields = "*", subField, SubFields & "," & subField)
        End Sub

        Public Property WhereClause As String Implements IQueryFilter.WhereClause
        Public Property SubFields As String Implements IQueryFilter.SubFields
    End Class
End Namespace
