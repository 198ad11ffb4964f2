' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureIDSet.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("873c38c0-5ec4-ff7b-f281-43c4e517178b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureIDSet
    End Interface
End Namespace
