' Plain stand-in for ESRI ArcObjects: the tool and toolbox names shared by the stand-in geoprocessing tool classes.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ArcObjectsStandIn
    Public MustInherit Class GPProcessBase
        Implements IGPProcess

        Private ReadOnly _toolName, _toolboxName As String

        Protected Sub New(toolName As String, toolboxName As String)
            _toolName = toolName
            _toolboxName = toolboxName
        End Sub

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return _toolName
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return _toolboxName
            End Get
        End Property
    End Class
End Namespace
