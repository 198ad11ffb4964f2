' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.INewEnvelopeFeedback2.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("dcc7c37a-ce84-497c-f293-8aaa0c71a191"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface INewEnvelopeFeedback2
        Inherits IDisplayFeedback
        Property Constraint As esriEnvelopeConstraints
        Sub Start(Point As IPoint)
        Function [Stop]() As IEnvelope
    End Interface
End Namespace
