' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.TableHistogram.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5fd70e78-3624-fbb2-de7d-e1204c0ba4f0"), CoClass(GetType(TableHistogramClass))>
    Public Interface TableHistogram
        Inherits ITableHistogram
    End Interface
End Namespace
