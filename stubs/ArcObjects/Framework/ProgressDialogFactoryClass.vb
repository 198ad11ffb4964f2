' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ProgressDialogFactoryClass.

Namespace ESRI.ArcGIS.Framework
    Public Class ProgressDialogFactoryClass
        Implements ProgressDialogFactory, IProgressDialogFactory

        Public Function Create(trackCancel As ITrackCancel, hWnd As Integer) As IStepProgressor Implements IProgressDialogFactory.Create
            Return New ESRI.ArcGIS.ArcMapUI.ProgressDialogClass()
        End Function
    End Class
End Namespace
