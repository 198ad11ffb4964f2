' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IDomain.

Namespace ESRI.ArcGIS.Geodatabase
    <ComImport, Guid("ab36cd8c-8adc-0492-62e4-de49c40886af"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDomain
    End Interface
End Namespace
