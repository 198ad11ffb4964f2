' Plain stand-in for ESRI ArcObjects: an entry of the item list of the stand-in BaseToolbar and BaseMenu, read by the host.

Namespace ESRI.ArcGIS.ADF.BaseClasses
    Public NotInheritable Class CommandBarItem
        Public Sub New(progID As String, itemType As Type, subType As Integer, beginGroup As Boolean)
            Me.ProgID = progID
            Me.ItemType = itemType
            Me.SubType = subType
            Me.BeginGroup = beginGroup
        End Sub

        Public ReadOnly Property ProgID As String
        Public ReadOnly Property ItemType As Type
        Public ReadOnly Property SubType As Integer
        Public ReadOnly Property BeginGroup As Boolean
    End Class
End Namespace
