' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.FeatureSnapClass.

Namespace ESRI.ArcGIS.Editor
    Public Class FeatureSnapClass
        Implements IFeatureSnapAgent, ISnapAgent

        Public Property HitType As esriGeometryHitPartType Implements IFeatureSnapAgent.HitType
        Public Property FeatureClass As IFeatureClass Implements IFeatureSnapAgent.FeatureClass
        ' The agent is known by its feature class's alias name.
        Public ReadOnly Property Name As String Implements ISnapAgent.Name
            Get
                Return If(FeatureClass Is Nothing, Nothing, FeatureClass.AliasName)
            End Get
        End Property
    End Class
End Namespace
