' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClassLoad.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Load-only mode toggle declaration.
    ''' </summary>
    <ComImport, Guid("8a94fced-fd1b-4ed2-0d46-c61f2407d1c4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClassLoad
        Property LoadOnlyMode As Boolean
    End Interface
End Namespace
