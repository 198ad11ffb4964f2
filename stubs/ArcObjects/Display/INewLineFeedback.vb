' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.INewLineFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("f08cf58d-1ac9-a185-5d81-81678900b0f4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface INewLineFeedback
        Inherits IDisplayFeedback
        Property Constraint As esriLineConstraints
        Sub Start(Point As IPoint)
        Sub AddPoint(Point As IPoint)
        Function [Stop]() As IPolyline
    End Interface
End Namespace
