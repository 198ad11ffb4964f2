' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRasterBand.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("363b802c-cfc1-fac0-92c9-d0c09563cf0f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterBand
    End Interface
End Namespace
