' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LabelEngineLayerPropertiesClass.

Namespace ESRI.ArcGIS.Carto
    Public Class LabelEngineLayerPropertiesClass
        Implements LabelEngineLayerProperties, ILabelEngineLayerProperties, IAnnotateLayerProperties

        Public Property BasicOverposterLayerProperties As IBasicOverposterLayerProperties Implements ILabelEngineLayerProperties.BasicOverposterLayerProperties
        Public Property Expression As String Implements ILabelEngineLayerProperties.Expression
        Public Property ExpressionParser As IAnnotationExpressionEngine Implements ILabelEngineLayerProperties.ExpressionParser
        Public Property IsExpressionSimple As Boolean Implements ILabelEngineLayerProperties.IsExpressionSimple
        Public Property Symbol As ITextSymbol Implements ILabelEngineLayerProperties.Symbol
        Public Property AnnotationMaximumScale As Double Implements IAnnotateLayerProperties.AnnotationMaximumScale
        Public Property AnnotationMinimumScale As Double Implements IAnnotateLayerProperties.AnnotationMinimumScale
        Public Property [Class] As String Implements IAnnotateLayerProperties.Class
        Public Property DisplayAnnotation As Boolean Implements IAnnotateLayerProperties.DisplayAnnotation
        Public Property WhereClause As String Implements IAnnotateLayerProperties.WhereClause
    End Class
End Namespace
