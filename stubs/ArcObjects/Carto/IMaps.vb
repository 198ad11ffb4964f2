' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMaps.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("9496376b-7947-a919-52b3-3fcc3749fa34"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMaps
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As IMap
    End Interface
End Namespace
