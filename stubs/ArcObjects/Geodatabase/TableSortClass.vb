' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.TableSortClass.

Namespace ESRI.ArcGIS.Geodatabase
    Public Class TableSortClass
        Implements ITableSort

        Private ReadOnly _bag As New Dictionary(Of String, Object)

        Public Property Table As ITable Implements ITableSort.Table
        Public Property Fields As String Implements ITableSort.Fields
        Public Property QueryFilter As IQueryFilter Implements ITableSort.QueryFilter
        Public Property Ascending(Name As String) As Boolean Implements ITableSort.Ascending
            Get
                Return StandInBag.GetValue(Of Boolean)(_bag, "Ascending", Name)
            End Get
            Set(value__ As Boolean)
                StandInBag.PutValue(_bag, value__, "Ascending", Name)
            End Set
        End Property
        Public Property Compare As ITableSortCallBack Implements ITableSort.Compare
        Public Property Rows As ICursor Implements ITableSort.Rows
        Public Sub Sort(trackCancel As ITrackCancel) Implements ITableSort.Sort
        End Sub
    End Class
End Namespace
