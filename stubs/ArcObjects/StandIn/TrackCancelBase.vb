' Plain stand-in for ESRI ArcObjects: the cancel tracker shared by the stand-in TrackCancelClass and CancelTrackerClass.

Namespace ArcObjectsStandIn
    Public MustInherit Class TrackCancelBase
        Implements ITrackCancel

        Private _cancelled As Boolean

        Public Sub Cancel() Implements ITrackCancel.Cancel
            _cancelled = True
        End Sub

        Public Sub Reset() Implements ITrackCancel.Reset
            _cancelled = False
        End Sub

        ''' <summary>
        ''' Continue only reflects Cancel and Reset here; unlike ArcObjects, it never checks key
        ''' presses, clicks or timers.
        ''' </summary>
        Public Function [Continue]() As Boolean Implements ITrackCancel.Continue
            Return Not _cancelled
        End Function

        Public Sub StartTimer(hWnd As Integer, Milliseconds As Integer) Implements ITrackCancel.StartTimer
        End Sub
        Public Sub StopTimer() Implements ITrackCancel.StopTimer
        End Sub
        Public Property CheckTime As Integer Implements ITrackCancel.CheckTime
        Public Property Progressor As IProgressor Implements ITrackCancel.Progressor
        Public Property ProcessMessages As Boolean Implements ITrackCancel.ProcessMessages
        Public Property TimerFired As Boolean Implements ITrackCancel.TimerFired
        Public Property CancelOnClick As Boolean Implements ITrackCancel.CancelOnClick
        Public Property CancelOnKeyPress As Boolean Implements ITrackCancel.CancelOnKeyPress
        Public Property Timeout As Integer Implements ITrackCancel.Timeout
    End Class
End Namespace
