' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IDocument.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Lacks Title and Parent, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("41d92e94-50fe-2a5c-1b0f-bdca204a5cc6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDocument
        ReadOnly Property CommandBars As ICommandBars
        ReadOnly Property ID As UID
    End Interface
End Namespace
