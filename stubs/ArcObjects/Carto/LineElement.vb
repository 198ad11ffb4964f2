' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LineElement.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("574a3650-8923-8bb5-eb84-e6005c51d1d7"), CoClass(GetType(LineElementClass))>
    Public Interface LineElement
        Inherits ILineElement
    End Interface
End Namespace
