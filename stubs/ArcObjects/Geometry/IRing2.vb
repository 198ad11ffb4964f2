' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IRing2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("e927c52b-bbe9-f6d2-92b8-604757c99a70"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRing2
        Inherits IRing
    End Interface
End Namespace
