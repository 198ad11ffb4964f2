' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.FeatureLayer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("09a72106-8091-64e8-b4ed-8c95cad8b0ad"), CoClass(GetType(FeatureLayerClass))>
    Public Interface FeatureLayer
        Inherits IFeatureLayer
    End Interface
End Namespace
