' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.ASCIIToRaster.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class ASCIIToRaster
        Implements IGPProcess

        Public ReadOnly Property ToolName As String Implements IGPProcess.ToolName
            Get
                Return "ASCIIToRaster"
            End Get
        End Property

        Public ReadOnly Property ToolboxName As String Implements IGPProcess.ToolboxName
            Get
                Return "conversion.tbx"
            End Get
        End Property

        Public Property in_ascii_file As Object
        Public Property out_raster As Object
        Public Property data_type As Object
    End Class
End Namespace
