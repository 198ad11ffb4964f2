' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.IDisplayName.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("fbcdcdc4-80f8-455e-f4a4-592e4a3f7e46"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDisplayName
        ReadOnly Property NameString As String
    End Interface
End Namespace
