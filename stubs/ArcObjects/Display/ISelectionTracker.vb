' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ISelectionTracker.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("8a461e3f-dfc9-9b54-f04a-e2e553e65e35"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISelectionTracker
        Property Display As IScreenDisplay
        Property Geometry As IGeometry
        Property Locked As Boolean
        Property ShowHandles As Boolean
        Sub Deactivate()
    End Interface
End Namespace
