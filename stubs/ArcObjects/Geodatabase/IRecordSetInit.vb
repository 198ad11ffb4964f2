' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRecordSetInit.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Record set source initialisation.
    ''' </summary>
    <ComImport, Guid("ad4c67a9-19e9-a98f-6e16-5b87c4a2ccc2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRecordSetInit
        Sub SetSourceTable(Table As ITable, QueryFilter As IQueryFilter)
    End Interface
End Namespace
