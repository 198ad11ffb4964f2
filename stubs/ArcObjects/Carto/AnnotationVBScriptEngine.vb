' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.AnnotationVBScriptEngine.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("2f2e144e-b6e2-7b78-ce11-cc1b04467184"), CoClass(GetType(AnnotationVBScriptEngineClass))>
    Public Interface AnnotationVBScriptEngine
        Inherits IAnnotationExpressionEngine
        Inherits ICodedValueAttributes
    End Interface
End Namespace
