' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.CancelTracker.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("50b91d60-9be0-2de4-f569-ac47f9fcc734"), CoClass(GetType(CancelTrackerClass))>
    Public Interface CancelTracker
        Inherits ITrackCancel
    End Interface
End Namespace
