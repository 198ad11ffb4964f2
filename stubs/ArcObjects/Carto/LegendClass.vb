' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendClass.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("e43b5c3d-dea6-9db6-24ae-22628ff0acc5"), CoClass(GetType(LegendClassClass))>
    Public Interface LegendClass
        Inherits ILegendClass
    End Interface
End Namespace
