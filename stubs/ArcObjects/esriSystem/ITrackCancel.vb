' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.ITrackCancel.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("0ff0e4db-32bb-d582-a00b-5576ec50fca0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITrackCancel
        Sub Cancel()
        Sub Reset()
        Function [Continue]() As Boolean
        Sub StartTimer(hWnd As Integer, Milliseconds As Integer)
        Sub StopTimer()
        Property CheckTime As Integer
        Property Progressor As IProgressor
        Property ProcessMessages As Boolean
        ReadOnly Property TimerFired As Boolean
        Property CancelOnClick As Boolean
        Property CancelOnKeyPress As Boolean
        Property Timeout As Integer
    End Interface
End Namespace
