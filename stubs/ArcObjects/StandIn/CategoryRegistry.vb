' Plain stand-in for ESRI ArcObjects: the registry keys list behind the stand-in ESRI.ArcGIS.ADF.CATIDs classes.

Namespace ArcObjectsStandIn
    Friend Module CategoryRegistry
        Sub Add(registered As List(Of String), regKey As String)
            SyncLock registered
                If Not registered.Contains(regKey) Then registered.Add(regKey)
            End SyncLock
        End Sub

        Sub Remove(registered As List(Of String), regKey As String)
            SyncLock registered
                registered.Remove(regKey)
            End SyncLock
        End Sub
    End Module
End Namespace
