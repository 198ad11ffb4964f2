' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IDataSampling.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("bca6620f-a056-63c3-ad55-ee3af3ae86af"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDataSampling
        Property MaxSampleSize As Integer
    End Interface
End Namespace
