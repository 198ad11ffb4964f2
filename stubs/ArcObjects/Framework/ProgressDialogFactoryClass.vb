' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ProgressDialogFactoryClass.

Namespace ESRI.ArcGIS.Framework
    Public Class ProgressDialogFactoryClass
        Implements ProgressDialogFactory, IProgressDialogFactory

        Public Function Create(trackCancel As ITrackCancel, hWnd As Integer) As IStepProgressor Implements IProgressDialogFactory.Create
            ' the new dialog is the tracker's progressor, as with ArcObjects
            Dim dialog = New ESRI.ArcGIS.ArcMapUI.ProgressDialogClass()
            If trackCancel IsNot Nothing Then trackCancel.Progressor = dialog
            Return dialog
        End Function
    End Class
End Namespace
