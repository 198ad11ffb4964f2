' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.CopyRaster.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class CopyRaster
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "CopyRaster"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "management.tbx"
            End Get
        End Property

        Public Property in_raster As Object
        Public Property out_rasterdataset As Object
        Public Property config_keyword As Object
        Public Property background_value As Object
        Public Property nodata_value As Object
        Public Property onebit_to_eightbit As Object
        Public Property colormap_to_RGB As Object
        Public Property pixel_type As Object
    End Class
End Namespace
