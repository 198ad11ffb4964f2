' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.RemoveSpatialIndex.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class RemoveSpatialIndex
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "RemoveSpatialIndex"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_features As Object
    End Class
End Namespace
