' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.FeatureSnapClass.

Namespace ESRI.ArcGIS.Editor
    Public Class FeatureSnapClass
        Implements FeatureSnap, IFeatureSnapAgent, ISnapAgent

        Public Property HitType As esriGeometryHitPartType Implements IFeatureSnapAgent.HitType
        Public Property Name As String Implements ISnapAgent.Name
    End Class
End Namespace
