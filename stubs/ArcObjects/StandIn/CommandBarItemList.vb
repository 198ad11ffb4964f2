' Plain stand-in for ESRI ArcObjects: the item list shared by the stand-in BaseToolbar and BaseMenu.
Imports ESRI.ArcGIS.ADF.BaseClasses

Namespace ArcObjectsStandIn
    Public MustInherit Class CommandBarItemList
        Private ReadOnly _items As New List(Of CommandBarItem)
        Private _beginGroup As Boolean

        Public Overridable ReadOnly Property Caption As String
            Get
                Return Name
            End Get
        End Property

        Public Overridable ReadOnly Property Name As String
            Get
                Return [GetType]().FullName
            End Get
        End Property

        Public ReadOnly Property ItemCount As Integer
            Get
                Return _items.Count
            End Get
        End Property

        ''' <summary>
        ''' ArcObjects' BaseToolbar and BaseMenu have no such list: they hand out items one at a
        ''' time through GetItemInfo, which fills an IItemDef.
        ''' </summary>
        Public ReadOnly Property Items As IList(Of CommandBarItem)
            Get
                Return _items.AsReadOnly()
            End Get
        End Property

        Public Sub AddItem(progID As String)
            AddItem(progID, 0)
        End Sub

        Public Sub AddItem(progID As String, subType As Integer)
            _items.Add(New CommandBarItem(progID, Nothing, subType, _beginGroup))
            _beginGroup = False
        End Sub

        Public Sub AddItem(itemType As Type)
            AddItem(itemType, 0)
        End Sub

        Public Sub AddItem(itemType As Type, subType As Integer)
            Dim progId = itemType.GetCustomAttributes(GetType(ProgIdAttribute), False).OfType(Of ProgIdAttribute)().FirstOrDefault()
            _items.Add(New CommandBarItem(If(progId IsNot Nothing, progId.Value, itemType.FullName), itemType, subType, _beginGroup))
            _beginGroup = False
        End Sub

        Public Sub BeginGroup()
            _beginGroup = True
        End Sub
    End Class
End Namespace
