' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceDomains.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("054fbd9f-680d-fdb3-79a5-1cf61f6788f5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceDomains
        ''' <summary>
        ''' Lacks ArcObjects' DeleteDomain and DomainsByFieldType members.
        ''' </summary>
        Function AddDomain(Domain As IDomain) As Integer
        ReadOnly Property DomainByName(DomainName As String) As IDomain
        ReadOnly Property Domains As IEnumDomain
    End Interface
End Namespace
