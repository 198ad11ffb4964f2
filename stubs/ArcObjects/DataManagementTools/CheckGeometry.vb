' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.CheckGeometry.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class CheckGeometry
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "CheckGeometry"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_features As Object
        Public Property out_table As Object
    End Class
End Namespace
