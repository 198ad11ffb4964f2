' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("2feb517c-f332-63a1-59a2-fc6b4934e391"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IElement
        Sub Activate(Display As IDisplay)
        Sub Deactivate()
        Sub Draw(Display As IDisplay, trackCancel As ITrackCancel)
        Property Geometry As IGeometry
        Function HitTest(X As Double, Y As Double, Tolerance As Double) As Boolean
        Property Locked As Boolean
        Sub QueryBounds(Display As IDisplay, Bounds As IEnvelope)
        Sub QueryOutline(Display As IDisplay, Outline As IPolygon)
        ReadOnly Property SelectionTracker As ISelectionTracker
    End Interface
End Namespace
