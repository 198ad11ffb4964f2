' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClassName.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Feature dataset name declaration.
    ''' </summary>
    <ComImport, Guid("8071b092-be9b-a535-83f7-ff63f91b3ef5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClassName
        Property FeatureDatasetName As IDatasetName
    End Interface
End Namespace
