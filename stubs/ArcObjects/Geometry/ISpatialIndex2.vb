' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.ISpatialIndex2.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("d282f841-091d-a107-6786-a16f37b56400"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISpatialIndex2
        Inherits ISpatialIndex
    End Interface
End Namespace
