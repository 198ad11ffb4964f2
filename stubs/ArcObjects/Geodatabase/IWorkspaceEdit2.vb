' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IWorkspaceEdit2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Unlike ArcObjects, this does not inherit IWorkspaceEdit.
    ''' </summary>
    <ComImport, Guid("566148ec-4bb5-2c8a-650d-0a5b441c6ebf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IWorkspaceEdit2
        ReadOnly Property IsInEditOperation As Boolean
    End Interface
End Namespace
