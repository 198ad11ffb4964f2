' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.ISnapAgent.

Namespace ESRI.ArcGIS.Editor
    <ComImport, Guid("13762c82-d76c-08b3-63c3-324bc5f5a538"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISnapAgent
        ReadOnly Property Name As String
    End Interface
End Namespace
