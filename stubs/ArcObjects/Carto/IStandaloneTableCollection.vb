' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IStandaloneTableCollection.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("5b19a2a1-efd6-1db6-f686-10980442605f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IStandaloneTableCollection
        ReadOnly Property StandaloneTableCount As Integer
        ReadOnly Property StandaloneTable(Index As Integer) As IStandaloneTable
    End Interface
End Namespace
