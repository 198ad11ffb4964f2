' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IClassify.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("9f48b6c0-0d2f-46b4-3a65-b12f8ffad851"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassify
    End Interface
End Namespace
