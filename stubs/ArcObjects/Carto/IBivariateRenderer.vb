' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IBivariateRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("b9efae3d-227f-b356-2112-653397913882"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IBivariateRenderer
        Sub CreateLegend()
        Property MainRenderer As IFeatureRenderer
        Property VariationRenderer As IFeatureRenderer
    End Interface
End Namespace
