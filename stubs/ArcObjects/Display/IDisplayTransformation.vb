' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.IDisplayTransformation.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("f3cd8219-9647-88c8-ac2b-49efde401a66"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplayTransformation
    End Interface
End Namespace
