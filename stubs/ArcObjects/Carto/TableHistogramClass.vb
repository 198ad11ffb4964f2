' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TableHistogramClass.

Namespace ESRI.ArcGIS.Carto
    Public Class TableHistogramClass
        Implements TableHistogram, ITableHistogram

        Public Property Table As ITable Implements ITableHistogram.Table
        Public Property Field As String Implements ITableHistogram.Field
        Public Property Sampling As IDataSampling Implements ITableHistogram.Sampling
    End Class
End Namespace
