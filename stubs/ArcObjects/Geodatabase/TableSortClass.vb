' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.TableSortClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>Sorts the rows of a table a filter selects by one or more fields (comma separated), ascending unless
    ''' told otherwise, with the callback's comparison when one is given; Rows is a cursor in that order.</summary>
    Public Class TableSortClass
        Implements ITableSort

        Private ReadOnly _ascending As New Dictionary(Of String, Boolean)(StringComparer.OrdinalIgnoreCase)
        Private _sorted As List(Of Integer)

        Public Property Table As ITable Implements ITableSort.Table
        Public Property Fields As String Implements ITableSort.Fields
        Public Property QueryFilter As IQueryFilter Implements ITableSort.QueryFilter
        Public Property Ascending(Name As String) As Boolean Implements ITableSort.Ascending
            Get
                Dim value As Boolean
                Return Not _ascending.TryGetValue(Name, value) OrElse value
            End Get
            Set(value__ As Boolean)
                _ascending(Name) = value__
            End Set
        End Property
        Public Property Compare As ITableSortCallBack Implements ITableSort.Compare

        Public ReadOnly Property Rows As ICursor Implements ITableSort.Rows
            Get
                Dim t = DirectCast(Table, GdbTable)
                Return t.NewCursor(If(_sorted, New List(Of Integer)), GdbCursorMode.Search)
            End Get
        End Property

        ''' <summary>
        ''' trackCancel is ignored, so unlike in ArcObjects the sort cannot be cancelled.
        ''' </summary>
        Public Sub Sort(trackCancel As ITrackCancel) Implements ITableSort.Sort
            Dim t = DirectCast(Table, GdbTable)
            Dim names = If(Fields, "").Split(","c).Select(Function(n) n.Trim()).Where(Function(n) n.Length > 0).ToList()
            Dim indexes = names.Select(Function(n) t.ResolveField(n)).ToList()
            Dim ids = t.Matching(QueryFilter)
            Dim records = t.Records
            ids.Sort(Function(a, b)
                         For k = 0 To indexes.Count - 1
                             If indexes(k) < 0 Then Continue For
                             Dim va = records(a)(indexes(k)), vb = records(b)(indexes(k))
                             Dim c As Integer
                             If Compare IsNot Nothing Then
                                 c = Compare.Compare(va, vb, indexes(k), k)
                             ElseIf GdbSql.IsNull(va) OrElse GdbSql.IsNull(vb) Then
                                 c = If(GdbSql.IsNull(va), If(GdbSql.IsNull(vb), 0, -1), 1)
                             Else
                                 c = If(GdbSql.Compare(va, vb), 0)
                             End If
                             If Not Ascending(names(k)) Then c = -c
                             If c <> 0 Then Return c
                         Next
                         Return a.CompareTo(b)
                     End Function)
            _sorted = ids
        End Sub
    End Class
End Namespace
