' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.AppRefClass.

Namespace ESRI.ArcGIS.Framework
    ''' <summary>
    ''' Holds no application of its own: every member forwards to the shared RunningApplication,
    ''' cast to the interface that member implements. Unlike the ArcObjects AppRef, which finds the
    ''' running application by itself, nothing works here until the host sets that property, and
    ''' while it is Nothing every call throws NullReferenceException.
    ''' </summary>
    Public Class AppRefClass
        Implements IApplication, IMxApplication, IDockableWindowManager, IExtensionManager, IWindowPosition

        ' The running application, set by the host; every member answers for it.
        Public Shared Property RunningApplication As IApplication

        Public Function FindExtensionByCLSID(extensionCLSID As UID) As IExtension Implements IApplication.FindExtensionByCLSID
            Return CType(RunningApplication, IApplication).FindExtensionByCLSID(extensionCLSID)
        End Function
        Public Function FindExtensionByName(extensionName As String) As IExtension Implements IApplication.FindExtensionByName
            Return CType(RunningApplication, IApplication).FindExtensionByName(extensionName)
        End Function
        Public Sub NewDocument(selectTemplate As Boolean, Optional templatePath As Object = Nothing) Implements IApplication.NewDocument
            CType(RunningApplication, IApplication).NewDocument(selectTemplate, templatePath)
        End Sub
        Public Sub OpenDocument(Optional Path As Object = Nothing) Implements IApplication.OpenDocument
            CType(RunningApplication, IApplication).OpenDocument(Path)
        End Sub
        Public Sub SaveDocument(Optional saveAsPath As Object = Nothing) Implements IApplication.SaveDocument
            CType(RunningApplication, IApplication).SaveDocument(saveAsPath)
        End Sub
        Public ReadOnly Property Templates As ITemplates Implements IApplication.Templates
            Get
                Return CType(RunningApplication, IApplication).Templates
            End Get
        End Property
        Public ReadOnly Property Document As IDocument Implements IApplication.Document
            Get
                Return CType(RunningApplication, IApplication).Document
            End Get
        End Property
        Public ReadOnly Property StatusBar As IStatusBar Implements IApplication.StatusBar
            Get
                Return CType(RunningApplication, IApplication).StatusBar
            End Get
        End Property
        Public Property CurrentTool As ICommandItem Implements IApplication.CurrentTool
            Get
                Return CType(RunningApplication, IApplication).CurrentTool
            End Get
            Set(value__ As ICommandItem)
                CType(RunningApplication, IApplication).CurrentTool = value__
            End Set
        End Property
        Public ReadOnly Property hWnd As Integer Implements IApplication.hWnd
            Get
                Return CType(RunningApplication, IApplication).hWnd
            End Get
        End Property
        ''' <summary>
        ''' The cast throws InvalidCastException if the assigned application does not implement
        ''' IMxApplication; the IDockableWindowManager, IExtensionManager and IWindowPosition
        ''' members fail the same way.
        ''' </summary>
        Public ReadOnly Property Display As IAppDisplay Implements IMxApplication.Display
            Get
                Return CType(RunningApplication, IMxApplication).Display
            End Get
        End Property
        Public ReadOnly Property SelectionEnvironment As ISelectionEnvironment Implements IMxApplication.SelectionEnvironment
            Get
                Return CType(RunningApplication, IMxApplication).SelectionEnvironment
            End Get
        End Property
        Public Function GetDockableWindow(dockWindowID As UID) As IDockableWindow Implements IDockableWindowManager.GetDockableWindow
            Return CType(RunningApplication, IDockableWindowManager).GetDockableWindow(dockWindowID)
        End Function
        Public ReadOnly Property ExtensionCount As Integer Implements IExtensionManager.ExtensionCount
            Get
                Return CType(RunningApplication, IExtensionManager).ExtensionCount
            End Get
        End Property
        Public ReadOnly Property Extension(Index As Integer) As IExtension Implements IExtensionManager.Extension
            Get
                Return CType(RunningApplication, IExtensionManager).Extension(Index)
            End Get
        End Property
        Public Function FindExtension(nameOrID As Object) As IExtension Implements IExtensionManager.FindExtension
            Return CType(RunningApplication, IExtensionManager).FindExtension(nameOrID)
        End Function
        Public Sub Move(Left As Integer, Top As Integer, Width As Integer, Height As Integer) Implements IWindowPosition.Move
            CType(RunningApplication, IWindowPosition).Move(Left, Top, Width, Height)
        End Sub
        Public Property Left As Integer Implements IWindowPosition.Left
            Get
                Return CType(RunningApplication, IWindowPosition).Left
            End Get
            Set(value__ As Integer)
                CType(RunningApplication, IWindowPosition).Left = value__
            End Set
        End Property
        Public Property Top As Integer Implements IWindowPosition.Top
            Get
                Return CType(RunningApplication, IWindowPosition).Top
            End Get
            Set(value__ As Integer)
                CType(RunningApplication, IWindowPosition).Top = value__
            End Set
        End Property
        Public Property Width As Integer Implements IWindowPosition.Width
            Get
                Return CType(RunningApplication, IWindowPosition).Width
            End Get
            Set(value__ As Integer)
                CType(RunningApplication, IWindowPosition).Width = value__
            End Set
        End Property
        Public Property Height As Integer Implements IWindowPosition.Height
            Get
                Return CType(RunningApplication, IWindowPosition).Height
            End Get
            Set(value__ As Integer)
                CType(RunningApplication, IWindowPosition).Height = value__
            End Set
        End Property
    End Class
End Namespace
