' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IStandaloneTable.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("e6e7f7e1-d8e4-1344-9b0d-0d3936a84cad"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IStandaloneTable
        Property Table As ITable
    End Interface
End Namespace
