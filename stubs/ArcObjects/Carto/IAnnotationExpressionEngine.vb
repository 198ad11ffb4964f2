' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IAnnotationExpressionEngine.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("de1af93b-3272-7533-3ecf-a65c1dea2cfa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAnnotationExpressionEngine
        Function CreateFunction(Name As String, args As String, code As String) As String
    End Interface
End Namespace
