' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IScratchWorkspaceFactory2.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Default scratch workspace declaration.
    ''' </summary>
    <ComImport, Guid("2f1e2247-ab1e-83a9-09e6-97224f703dbd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IScratchWorkspaceFactory2
        Inherits IScratchWorkspaceFactory
        ReadOnly Property DefaultScratchWorkspace As IWorkspace
    End Interface
End Namespace
