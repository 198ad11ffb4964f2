' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.ITransformation.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("9c24265a-4f03-9afa-c552-9e9bf33f73c3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITransformation
    End Interface
End Namespace
