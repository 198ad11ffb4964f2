' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IIndexEdit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Setters for index metadata.
    ''' </summary>
    <ComImport, Guid("366b4629-6802-3bb4-ecad-4f90be963eb2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IIndexEdit
        WriteOnly Property Name_2 As String
        WriteOnly Property IsAscending_2 As Boolean
        WriteOnly Property IsUnique_2 As Boolean
        WriteOnly Property Fields_2 As IFields
    End Interface
End Namespace
