' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ISelectionEvents.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5ea7131d-3968-19a0-f999-cb816cdb09e0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISelectionEvents
        Sub SelectionChanged()
    End Interface
End Namespace
