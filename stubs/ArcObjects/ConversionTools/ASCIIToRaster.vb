' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.ASCIIToRaster.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class ASCIIToRaster
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("ASCIIToRaster", "conversion.tbx")
        End Sub

        Public Property in_ascii_file As Object
        Public Property out_raster As Object
        Public Property data_type As Object
    End Class
End Namespace
