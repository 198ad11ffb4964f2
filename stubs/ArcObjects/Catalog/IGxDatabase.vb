' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxDatabase.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("53e9ad9e-4516-70ea-daa9-bfb9606a8283"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxDatabase
        ReadOnly Property Workspace As IWorkspace
    End Interface
End Namespace
