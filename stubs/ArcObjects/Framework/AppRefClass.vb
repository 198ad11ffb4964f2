' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.AppRefClass.

Namespace ESRI.ArcGIS.Framework
    Public Class AppRefClass
        Implements AppRef, IApplication

        Public Function FindExtensionByCLSID(extensionCLSID As UID) As IExtension Implements IApplication.FindExtensionByCLSID
            Return Nothing
        End Function
        Public Function FindExtensionByName(extensionName As String) As IExtension Implements IApplication.FindExtensionByName
            Return Nothing
        End Function
        Public Property Document As IDocument Implements IApplication.Document
        Public Property StatusBar As IStatusBar Implements IApplication.StatusBar
        Public Property CurrentTool As ICommandItem Implements IApplication.CurrentTool
        Public Property hWnd As Integer Implements IApplication.hWnd
    End Class
End Namespace
