' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILegendInfo.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("e0f2343f-8cdc-a8db-ab17-453c422724fe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILegendInfo
        ReadOnly Property LegendGroupCount As Integer
        ReadOnly Property LegendGroup(Index As Integer) As ILegendGroup
        ReadOnly Property LegendItem As ILegendItem
        Property SymbolsAreGraduated As Boolean
    End Interface
End Namespace
