' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IClassBreaksRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("38d5dfb0-8e00-41f9-7bfe-baa23af526e4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IClassBreaksRenderer
        Property Field As String
        Property BreakCount As Integer
        Property MinimumBreak As Double
        Property Break(Index As Integer) As Double
        Property Label(Index As Integer) As String
        Property Symbol(Index As Integer) As ISymbol
    End Interface
End Namespace
