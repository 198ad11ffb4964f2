' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Catalog.IGxObject.

Namespace ESRI.ArcGIS.Catalog
    <ComImport, Guid("b92b9198-c7b6-1c7e-b26d-3514d7ff6e06"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGxObject
        ReadOnly Property Name As String
        ReadOnly Property FullName As String
        ReadOnly Property IsValid As Boolean
        Sub Refresh()
    End Interface
End Namespace
