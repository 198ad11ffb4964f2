' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.FeatureSnap.

Namespace ESRI.ArcGIS.Editor
    <ComImport, Guid("47708bdc-19fb-ce1e-8c13-a22e13538076"), CoClass(GetType(FeatureSnapClass))>
    Public Interface FeatureSnap
        Inherits IFeatureSnapAgent
    End Interface
End Namespace
