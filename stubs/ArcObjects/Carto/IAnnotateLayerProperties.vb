' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IAnnotateLayerProperties.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("13b134ff-b21d-8da5-4f95-a3201323fad1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IAnnotateLayerProperties
        Property AnnotationMaximumScale As Double
        Property AnnotationMinimumScale As Double
        Property [Class] As String
        Property DisplayAnnotation As Boolean
        Property WhereClause As String
    End Interface
End Namespace
