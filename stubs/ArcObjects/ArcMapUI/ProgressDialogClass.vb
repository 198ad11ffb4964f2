' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ArcMapUI.ProgressDialogClass.

Namespace ESRI.ArcGIS.ArcMapUI
    Public Class ProgressDialogClass
        Implements ProgressDialog, IProgressDialog2, IStepProgressor

        Public Property CancelEnabled As Boolean Implements IProgressDialog2.CancelEnabled
        Public Property Description As String Implements IProgressDialog2.Description
        Public Property Title As String Implements IProgressDialog2.Title
        Public Property Animation As esriProgressAnimationTypes Implements IProgressDialog2.Animation
        Public Sub ShowDialog() Implements IProgressDialog2.ShowDialog
        End Sub
        Public Sub HideDialog() Implements IProgressDialog2.HideDialog
        End Sub
        Public Property MinRange As Integer Implements IStepProgressor.MinRange
        Public Property MaxRange As Integer Implements IStepProgressor.MaxRange
        Public Property StepValue As Integer Implements IStepProgressor.StepValue
        Public Property Position As Integer Implements IStepProgressor.Position
        ''' <summary>
        ''' Gives 0 and leaves Position alone, where ArcObjects moves it by the offset.
        ''' </summary>
        Public Function OffsetPosition(offsetValue As Integer) As Integer Implements IStepProgressor.OffsetPosition
            Return Nothing
        End Function
        Public Property Message As String Implements IProgressor.Message
        Public Sub Show() Implements IProgressor.Show
        End Sub
        ''' <summary>
        ''' Leaves Position alone, where ArcObjects advances it by StepValue.
        ''' </summary>
        Public Sub [Step]() Implements IProgressor.Step
        End Sub
        Public Sub Hide() Implements IProgressor.Hide
        End Sub
    End Class
End Namespace
