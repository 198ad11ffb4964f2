' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILabelEngineLayerProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("39438d62-e1a8-6801-94bb-50fd487519bf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILabelEngineLayerProperties
        ReadOnly Property BasicOverposterLayerProperties As IBasicOverposterLayerProperties
        Property Expression As String
        Property ExpressionParser As IAnnotationExpressionEngine
        Property IsExpressionSimple As Boolean
        Property Symbol As ITextSymbol
    End Interface
End Namespace
