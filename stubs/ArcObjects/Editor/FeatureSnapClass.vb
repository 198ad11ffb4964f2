' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.FeatureSnapClass.

Namespace ESRI.ArcGIS.Editor
    Public Class FeatureSnapClass
        Implements IFeatureSnapAgent, ISnapAgent

        Public Property HitType As esriGeometryHitPartType Implements IFeatureSnapAgent.HitType
        Public Property FeatureClass As IFeatureClass Implements IFeatureSnapAgent.FeatureClass
        Public Property Name As String Implements ISnapAgent.Name
    End Class
End Namespace
