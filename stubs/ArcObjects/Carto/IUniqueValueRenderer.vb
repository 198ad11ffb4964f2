' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IUniqueValueRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("39c8a4ff-bb69-4685-50ce-57f5ff628ceb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IUniqueValueRenderer
        Property FieldCount As Integer
        Property Field(Index As Integer) As String
        Property FieldType(Index As Integer) As Boolean
        Property DefaultSymbol As ISymbol
        Property DefaultLabel As String
        Property UseDefaultSymbol As Boolean
        Property ColorScheme As String
        Property FieldDelimiter As String
        ReadOnly Property ValueCount As Integer
        ReadOnly Property Value(Index As Integer) As String
        Property Label(Val As String) As String
        Property Symbol(Val As String) As ISymbol
        Sub AddValue(Val As String, Heading As String, Symbol As ISymbol)
        Sub RemoveAllValues()
    End Interface
End Namespace
