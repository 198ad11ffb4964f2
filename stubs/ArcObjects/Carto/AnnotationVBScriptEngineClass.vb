' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.AnnotationVBScriptEngineClass.

Namespace ESRI.ArcGIS.Carto
    Public Class AnnotationVBScriptEngineClass
        Implements AnnotationVBScriptEngine, IAnnotationExpressionEngine, ICodedValueAttributes

        ''' <summary>
        ''' Returns Nothing, whereas the ArcObjects engine returns the function's script text built
        ''' from the name, arguments and code.
        ''' </summary>
        Public Function CreateFunction(Name As String, args As String, code As String) As String Implements IAnnotationExpressionEngine.CreateFunction
            Return Nothing
        End Function
        Public Property UseCodedValue As Boolean Implements ICodedValueAttributes.UseCodedValue
    End Class
End Namespace
