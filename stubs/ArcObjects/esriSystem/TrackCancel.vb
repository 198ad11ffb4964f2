' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.TrackCancel.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("3ab5358a-d9b5-228d-db60-8c0d80cef385"), CoClass(GetType(TrackCancelClass))>
    Public Interface TrackCancel
        Inherits ITrackCancel
    End Interface
End Namespace
