' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureCursor.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Feature cursor for search, insert and update.
    ''' </summary>
    <ComImport, Guid("f9984bc9-1cc3-b00d-fd5f-688e168ac781"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureCursor
        ReadOnly Property Fields As IFields
        Function FindField(Name As String) As Integer
        Function NextFeature() As IFeature
        Function InsertFeature(buffer As IFeatureBuffer) As Object
        Sub UpdateFeature([Object] As IFeature)
        Sub DeleteFeature()
        Sub Flush()
    End Interface
End Namespace
