' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.INewPolygonFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("bd148a7b-b3a0-a316-afe4-a5ecbedb20f3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface INewPolygonFeedback
        Inherits IDisplayFeedback
        Sub Start(Point As IPoint)
        Sub AddPoint(Point As IPoint)
        Function [Stop]() As IPolygon
    End Interface
End Namespace
