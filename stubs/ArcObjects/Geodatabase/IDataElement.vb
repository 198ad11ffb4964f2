' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDataElement.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("fa352618-1902-f107-6974-b2bc0b3cfda5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDataElement
    End Interface
End Namespace
