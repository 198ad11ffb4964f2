' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILegendGroup.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("580f4053-0f09-63dd-3edd-13899b520478"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILegendGroup
        Property Heading As String
        Sub AddClass(LegendClass As ILegendClass)
    End Interface
End Namespace
