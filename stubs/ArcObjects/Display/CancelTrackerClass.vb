' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CancelTrackerClass.

Namespace ESRI.ArcGIS.Display
    Public Class CancelTrackerClass
        Inherits TrackCancelBase
        Implements CancelTracker, ITrackCancel
    End Class
End Namespace
