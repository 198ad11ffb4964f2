' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.SimpleLineDecorationElement.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("0136401e-9ff6-b1b0-f536-c06d46b79750"), CoClass(GetType(SimpleLineDecorationElementClass))>
    Public Interface SimpleLineDecorationElement
        Inherits ISimpleLineDecorationElement
    End Interface
End Namespace
