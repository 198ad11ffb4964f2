' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureWorkspaceManage.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Dataset deletion by name.
    ''' </summary>
    <ComImport, Guid("7dbd8421-b4c0-9447-a092-0f6fe236cb68"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureWorkspaceManage
        Sub DeleteByName(Name As IDatasetName)
    End Interface
End Namespace
