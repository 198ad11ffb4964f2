' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.IRowIdentifyObject.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("3ffeaef8-d280-c037-97d4-1150d8925326"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRowIdentifyObject
        ReadOnly Property Row As IRow
    End Interface
End Namespace
