' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.TrackCancelClass.

Namespace ESRI.ArcGIS.esriSystem
    Public Class TrackCancelClass
        Inherits TrackCancelBase
        Implements TrackCancel, ITrackCancel
    End Class
End Namespace
