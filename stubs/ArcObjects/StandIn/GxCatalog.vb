' Plain stand-in for ESRI ArcObjects: the catalog objects the open dialog (GxDialogClass) hands back.

Namespace ArcObjectsStandIn
    ''' <summary>A dataset chosen in the catalog by its path.</summary>
    Public Class GxDatasetObject
        Implements IGxObject, IGxDataset

        ''' <summary>
        ''' IsValid is fixed at True here, whereas in ArcObjects it reports whether the catalog
        ''' object is still valid; Refresh below does nothing in this stub.
        ''' </summary>
        Private ReadOnly _path As String
        Private ReadOnly _dataset As IDataset

        Public Sub New(path As String, dataset As IDataset)
            _path = path
            _dataset = dataset
        End Sub
        Public ReadOnly Property Name As String Implements IGxObject.Name
            Get
                Return _dataset.Name
            End Get
        End Property
        Public ReadOnly Property FullName As String Implements IGxObject.FullName
            Get
                Return _path
            End Get
        End Property
        Public ReadOnly Property IsValid As Boolean Implements IGxObject.IsValid
            Get
                Return True
            End Get
        End Property
        Public Sub Refresh() Implements IGxObject.Refresh
        End Sub
        Public ReadOnly Property DatasetName As IDatasetName Implements IGxDataset.DatasetName
            Get
                Return DirectCast(_dataset.FullName, IDatasetName)
            End Get
        End Property
        Public ReadOnly Property Type As esriDatasetType Implements IGxDataset.Type
            Get
                Return _dataset.Type
            End Get
        End Property
        Public ReadOnly Property Dataset As IDataset Implements IGxDataset.Dataset
            Get
                Return _dataset
            End Get
        End Property
    End Class

    ''' <summary>The catalog objects chosen, one by one.</summary>
    Public Class GxEnumObject
        Inherits ListEnumerator(Of IGxObject)
        Implements IEnumGxObject
        Public Sub New(ParamArray items As IGxObject())
            MyBase.New(items.ToList())
        End Sub
        Public Function [Next]() As IGxObject Implements IEnumGxObject.Next
            Return NextItem()
        End Function
        Public Sub Reset() Implements IEnumGxObject.Reset
            ResetPosition()
        End Sub
    End Class
End Namespace
