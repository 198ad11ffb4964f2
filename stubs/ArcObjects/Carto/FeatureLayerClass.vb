' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.FeatureLayerClass.

Namespace ESRI.ArcGIS.Carto
    Public Class FeatureLayerClass
        Implements FeatureLayer, IFeatureLayer, IGeoFeatureLayer, ILayer

        Public Property FeatureClass As IFeatureClass Implements IFeatureLayer.FeatureClass
        Public Property Selectable As Boolean Implements IFeatureLayer.Selectable
        Public Property Name As String Implements ILayer.Name
        Public Property MaximumScale As Double Implements ILayer.MaximumScale
        Public Property MinimumScale As Double Implements ILayer.MinimumScale
        Public Property Visible As Boolean Implements ILayer.Visible
        Public Property Cached As Boolean Implements ILayer.Cached
        Public Property Valid As Boolean Implements ILayer.Valid
        Public Sub Draw(DrawPhase As esriDrawPhase, Display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw
        End Sub
        Public Property Renderer As IFeatureRenderer Implements IGeoFeatureLayer.Renderer
        Public Property DisplayFeatureClass As IFeatureClass Implements IGeoFeatureLayer.DisplayFeatureClass
        Public Property AnnotationProperties As IAnnotateLayerPropertiesCollection Implements IGeoFeatureLayer.AnnotationProperties
        Public Property DisplayAnnotation As Boolean Implements IGeoFeatureLayer.DisplayAnnotation
        Public Property DefinitionExpression As String Implements IFeatureLayerDefinition.DefinitionExpression
        Public Property RelationshipClass As IRelationshipClass Implements IFeatureLayerDefinition.RelationshipClass
    End Class
End Namespace
