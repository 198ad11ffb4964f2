' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFieldEdit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Setters that lack ArcObjects' Precision_2, Scale_2, Required_2 and Editable_2.
    ''' </summary>
    <ComImport, Guid("30dd33e8-8748-5d0b-85fb-32734c7cc556"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFieldEdit
        Inherits IField
        WriteOnly Property Name_2 As String
        WriteOnly Property AliasName_2 As String
        WriteOnly Property Type_2 As esriFieldType
        WriteOnly Property Length_2 As Integer
        WriteOnly Property IsNullable_2 As Boolean
        WriteOnly Property DefaultValue_2 As Object
        WriteOnly Property GeometryDef_2 As IGeometryDef
        WriteOnly Property Domain_2 As IDomain
    End Interface
End Namespace
