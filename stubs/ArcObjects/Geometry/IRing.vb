' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.IRing.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("52f370db-01a1-aef8-a071-839e3d725d6e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRing
        Inherits ICurve
        Sub Close()
        ReadOnly Property IsExterior As Boolean
    End Interface
End Namespace
