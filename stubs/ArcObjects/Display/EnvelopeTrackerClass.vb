' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.EnvelopeTrackerClass.

Namespace ESRI.ArcGIS.Display
    Public Class EnvelopeTrackerClass
        Implements ISelectionTracker

        Public Property Display As IScreenDisplay Implements ISelectionTracker.Display
        Public Property Geometry As IGeometry Implements ISelectionTracker.Geometry
        Public Property Locked As Boolean Implements ISelectionTracker.Locked
        Public Property ShowHandles As Boolean Implements ISelectionTracker.ShowHandles
        ''' <summary>
        ''' Empty in this stub, unlike ArcObjects, where this deactivates the tracker.
        ''' </summary>
        Public Sub Deactivate() Implements ISelectionTracker.Deactivate
        End Sub
    End Class
End Namespace
