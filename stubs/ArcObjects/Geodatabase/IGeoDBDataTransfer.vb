' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IGeoDBDataTransfer.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Name-mapped geodatabase data transfer declaration.
    ''' </summary>
    <ComImport, Guid("80d03f05-4d25-39a8-6128-6fdb74c9be77"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IGeoDBDataTransfer
        Function GenerateNameMapping(fromNames As IEnumName, toName As IName, <Out> ByRef EnumNameMapping As IEnumNameMapping) As Boolean
        Sub Transfer(EnumNameMapping As IEnumNameMapping, toName As IName)
    End Interface
End Namespace
