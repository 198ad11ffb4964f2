' Plain stand-in for ESRI ArcObjects: the query filter members shared by the stand-in QueryFilterClass and SpatialFilterClass.

Namespace ArcObjectsStandIn
    Public MustInherit Class QueryFilterBase
        Implements IQueryFilter

        Protected Sub New()
            SubFields = "*"
        End Sub

        Public Sub AddField(subField As String) Implements IQueryFilter.AddField
            SubFields = If(String.IsNullOrEmpty(SubFields) OrElse SubFields = "*", subField, SubFields & "," & subField)
        End Sub

        Public Property WhereClause As String Implements IQueryFilter.WhereClause
        Public Property SubFields As String Implements IQueryFilter.SubFields
    End Class
End Namespace
