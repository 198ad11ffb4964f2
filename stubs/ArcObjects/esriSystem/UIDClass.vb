' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UIDClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class UIDClass
        Implements UID, IUID

        Public Sub Generate() Implements IUID.Generate
            Value = "{" & System.Guid.NewGuid().ToString().ToUpperInvariant() & "}"
        End Sub

        Public Property Value As Object Implements IUID.Value
        Public Property SubType As Integer Implements IUID.SubType
    End Class
End Namespace
