' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geoprocessor.ProgressChangedEventArgs.

Namespace ESRI.ArcGIS.Geoprocessor
    Public Class ProgressChangedEventArgs
        Inherits EventArgs

        Public Sub New(changedType As ProgressChangedType, percentage As Integer, text As String)
            ProgressChangedType = changedType
            ProgressPercentage = percentage
            Message = text
        End Sub

        Public ReadOnly Property ProgressChangedType As ProgressChangedType
        Public ReadOnly Property ProgressPercentage As Integer
        Public ReadOnly Property Message As String
    End Class
End Namespace
