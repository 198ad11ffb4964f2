' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceDomains2.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("5f9b1feb-c47a-4ae7-e601-8dc5d6c8ce04"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceDomains2
        Inherits IWorkspaceDomains
        Sub AlterDomain(Domain As IDomain)
    End Interface
End Namespace
