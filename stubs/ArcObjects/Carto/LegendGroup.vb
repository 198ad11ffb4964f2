' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.LegendGroup.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("0b8f9a33-4c19-aec5-40af-578027f567bb"), CoClass(GetType(LegendGroupClass))>
    Public Interface LegendGroup
        Inherits ILegendGroup
    End Interface
End Namespace
