' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IDataExclusion.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("debbbfad-22af-2afa-db3e-e571c7d80192"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDataExclusion
        Property ExclusionSymbol As ISymbol
        Property ShowExclusionClass As Boolean
        Property ExclusionClause As String
        Property ExclusionLabel As String
    End Interface
End Namespace
