' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ILineLabelPosition.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("ef0f9db1-8b30-59dd-4f2b-dc5f23448cba"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ILineLabelPosition
        Property Above As Boolean
        Property AtEnd As Boolean
        Property AtStart As Boolean
        Property Below As Boolean
        Property Horizontal As Boolean
        Property InLine As Boolean
        Property Left As Boolean
        Property OnTop As Boolean
        Property Parallel As Boolean
        Property Perpendicular As Boolean
        Property ProduceCurvedLabels As Boolean
        Property Right As Boolean
    End Interface
End Namespace
