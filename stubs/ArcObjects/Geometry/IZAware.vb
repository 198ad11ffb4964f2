' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IZAware.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("31b1eda5-3fe4-6b9e-932e-00d374293602"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IZAware
        Property ZAware As Boolean
        Sub DropZs()
    End Interface
End Namespace
