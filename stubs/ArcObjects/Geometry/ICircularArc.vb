' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ICircularArc.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("5e0bdbc0-85fb-e149-0973-0c94a1de3e76"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ICircularArc
        Inherits ISegment
    End Interface
End Namespace
