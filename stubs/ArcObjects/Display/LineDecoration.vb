' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.LineDecoration.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("a6ff4d0e-835d-a65d-1692-676004bea939"), CoClass(GetType(LineDecorationClass))>
    Public Interface LineDecoration
        Inherits ILineDecoration
    End Interface
End Namespace
