' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IField.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Field metadata that lacks ArcObjects' Precision, Scale and Required.
    ''' </summary>
    <ComImport, Guid("7806b26f-e968-7130-f137-66607bbf7309"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IField
        ReadOnly Property Name As String
        ReadOnly Property AliasName As String
        ReadOnly Property Type As esriFieldType
        ReadOnly Property Length As Integer
        ReadOnly Property IsNullable As Boolean
        ReadOnly Property Editable As Boolean
        ReadOnly Property DefaultValue As Object
        ReadOnly Property Domain As IDomain
        ReadOnly Property GeometryDef As IGeometryDef
    End Interface
End Namespace
