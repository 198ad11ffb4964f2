' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureIndex.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("e2585f36-aa47-55de-cb90-e0d6016a84d7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureIndex
    End Interface
End Namespace
