' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IScratchWorkspaceFactory.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Scratch workspace creation declaration.
    ''' </summary>
    <ComImport, Guid("16dbf07f-070b-7930-1efa-ce78ec1fd329"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IScratchWorkspaceFactory
        Function CreateNewScratchWorkspace() As IWorkspace
    End Interface
End Namespace
