' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.AppRefClass.

Namespace ESRI.ArcGIS.Framework
    Public Class AppRefClass
        Implements IApplication

        Public Function FindExtensionByCLSID(extensionCLSID As UID) As IExtension Implements IApplication.FindExtensionByCLSID
            Return Nothing
        End Function
        Public Function FindExtensionByName(extensionName As String) As IExtension Implements IApplication.FindExtensionByName
            Return Nothing
        End Function
        Public Sub NewDocument(selectTemplate As Boolean, Optional templatePath As Object = Nothing) Implements IApplication.NewDocument
        End Sub
        Public Sub OpenDocument(Optional Path As Object = Nothing) Implements IApplication.OpenDocument
        End Sub
        Public Sub SaveDocument(Optional saveAsPath As Object = Nothing) Implements IApplication.SaveDocument
        End Sub
        Public Property Templates As ITemplates Implements IApplication.Templates
        Public Property Document As IDocument Implements IApplication.Document
        Public Property StatusBar As IStatusBar Implements IApplication.StatusBar
        Public Property CurrentTool As ICommandItem Implements IApplication.CurrentTool
        Public Property hWnd As Integer Implements IApplication.hWnd
    End Class
End Namespace
