' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IFeatureSelection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("765303f5-ad8d-097e-1349-23c567fbdc38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureSelection
    End Interface
End Namespace
