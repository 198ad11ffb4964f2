' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UIDClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class UIDClass
        Implements UID, IUID

        Public Sub Generate() Implements IUID.Generate
            Value = "{" & System.Guid.NewGuid().ToString().ToUpperInvariant() & "}"
        End Sub

        Public Function Compare(otherID As IUID) As Boolean Implements IUID.Compare
            Return otherID IsNot Nothing AndAlso String.Equals(Convert.ToString(Value), Convert.ToString(otherID.Value), StringComparison.OrdinalIgnoreCase) AndAlso SubType = otherID.SubType
        End Function

        Public Property Value As Object Implements IUID.Value
        Public Property SubType As Integer Implements IUID.SubType
    End Class
End Namespace
