' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactory.

Namespace ESRI.ArcGIS.DataSourcesGDB
    <ComImport, Guid("35b3b720-d4fc-14e3-f8aa-5c677e623bd1"), CoClass(GetType(AccessWorkspaceFactoryClass))>
    Public Interface AccessWorkspaceFactory
        Inherits IWorkspaceFactory
    End Interface
End Namespace
