' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureIndex.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("41d0f25e-48f2-3380-484a-da4051078258"), CoClass(GetType(FeatureIndexClass))>
    Public Interface FeatureIndex
        Inherits IFeatureIndex2
    End Interface
End Namespace
