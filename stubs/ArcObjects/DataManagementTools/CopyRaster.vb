' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.DataManagementTools.CopyRaster.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.DataManagementTools
    Public Class CopyRaster
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("CopyRaster", "management.tbx")
        End Sub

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
