' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ConversionTools.CADToGeodatabase.

Imports ESRI.ArcGIS.Geoprocessor

Namespace ESRI.ArcGIS.ConversionTools
    Public Class CADToGeodatabase
        Inherits GPProcessBase
        Implements IGPProcess

        Public Sub New()
            MyBase.New("CADToGeodatabase", "conversion.tbx")
        End Sub

        Public Sub New(input_cad_datasets As Object, out_gdb_path As Object, out_dataset_name As Object, reference_scale As Object)
            Me.New()
            Me.input_cad_datasets = input_cad_datasets
            Me.out_gdb_path = out_gdb_path
            Me.out_dataset_name = out_dataset_name
            Me.reference_scale = reference_scale
        End Sub

        Public Property input_cad_datasets As Object
        Public Property out_gdb_path As Object
        Public Property out_dataset_name As Object
        Public Property reference_scale As Object
        Public Property spatial_reference As Object
    End Class
End Namespace
