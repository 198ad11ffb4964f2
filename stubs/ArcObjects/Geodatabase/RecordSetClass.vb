' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.RecordSetClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>A record set: the fields of a table and the values of the rows its cursor gave (see GdbXml for its XML).</summary>
    Public Class RecordSetClass
        Implements IRecordSet, IRecordSet2, IRecordSetInit

        Friend Fields As IFields
        Friend ReadOnly Records As New List(Of Object())

        ''' <summary>Filled from the cursor the table gives for the filter (all rows when it is Nothing).</summary>
        Public Sub SetSourceTable(Table As ITable, QueryFilter As IQueryFilter) Implements IRecordSetInit.SetSourceTable
            Fields = Table.Fields
            Records.Clear()
            Dim cursor = Table.Search(QueryFilter, False)
            Dim row = cursor.NextRow()
            While row IsNot Nothing
                Records.Add(Enumerable.Range(0, Fields.FieldCount).Select(Function(i) row.Value(i)).ToArray())
                row = cursor.NextRow()
            End While
        End Sub
    End Class
End Namespace
