' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.CATIDs.GxExtensions.

Namespace ESRI.ArcGIS.ADF.CATIDs
    Public NotInheritable Class GxExtensions
        Public Shared ReadOnly Registered As New List(Of String)

        Public Shared Sub Register(regKey As String)
            SyncLock Registered
                If Not Registered.Contains(regKey) Then Registered.Add(regKey)
            End SyncLock
        End Sub

        Public Shared Sub Unregister(regKey As String)
            SyncLock Registered
                Registered.Remove(regKey)
            End SyncLock
        End Sub
    End Class
End Namespace
