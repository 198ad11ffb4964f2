' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClassManage.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("ee7f9210-9e0f-a976-ece3-baf38de650bd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClassManage
        Sub UpdateExtent()
    End Interface
End Namespace
