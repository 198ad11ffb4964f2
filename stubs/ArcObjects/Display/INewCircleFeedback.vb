' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.INewCircleFeedback.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("c9cd4c19-1b1b-caa3-3156-05f4ec8587d6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface INewCircleFeedback
        Inherits IDisplayFeedback
        Sub Start(Point As IPoint)
        Function [Stop]() As ICircularArc
    End Interface
End Namespace
