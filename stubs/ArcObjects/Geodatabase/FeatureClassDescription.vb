' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.FeatureClassDescription.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("2039f73f-0cb8-4a4b-e671-da8d888295d2"), CoClass(GetType(FeatureClassDescriptionClass))>
    Public Interface FeatureClassDescription
        Inherits IFeatureClassDescription
    End Interface
End Namespace
