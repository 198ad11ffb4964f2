' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.CATIDs.MxExtension.

Namespace ESRI.ArcGIS.ADF.CATIDs
    Public NotInheritable Class MxExtension
        ''' <summary>
        ''' Absent from the ArcObjects class, whose Register and Unregister edit the category under
        ''' the given registry key.
        ''' </summary>
        Public Shared ReadOnly Registered As New List(Of String)

        Public Shared Sub Register(regKey As String)
            CategoryRegistry.Add(Registered, regKey)
        End Sub

        Public Shared Sub Unregister(regKey As String)
            CategoryRegistry.Remove(Registered, regKey)
        End Sub
    End Class
End Namespace
