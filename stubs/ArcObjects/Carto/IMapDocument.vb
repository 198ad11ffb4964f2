' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IMapDocument.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("a3e6e8a1-2176-18a9-f132-cbf671ce7ea0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IMapDocument
        Sub Open(sDocument As String, Optional bsPassword As String = "")
        ReadOnly Property Map(Index As Integer) As IMap
        Sub Save(Optional bUseRelativePaths As Boolean = True, Optional bCreateThumnbail As Boolean = True)
        Sub Close()
    End Interface
End Namespace
