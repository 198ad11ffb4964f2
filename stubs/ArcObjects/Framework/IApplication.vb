' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IApplication.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Only part of IApplication; ArcObjects also declares Caption, Name and Shutdown.
    ''' </summary>
    <ComImport, Guid("8128d298-6a0a-da28-f346-038f25615c4b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IApplication
        Function FindExtensionByCLSID(extensionCLSID As UID) As IExtension
        Function FindExtensionByName(extensionName As String) As IExtension
        Sub NewDocument(selectTemplate As Boolean, Optional templatePath As Object = Nothing)
        Sub OpenDocument(Optional Path As Object = Nothing)
        Sub SaveDocument(Optional saveAsPath As Object = Nothing)
        ReadOnly Property Templates As ITemplates
        ReadOnly Property Document As IDocument
        ReadOnly Property StatusBar As IStatusBar
        Property CurrentTool As ICommandItem
        ReadOnly Property hWnd As Integer
    End Interface
End Namespace
